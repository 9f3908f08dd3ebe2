namespace BririRa.Scadenze
{
    /// <summary>Motore di calcolo del core deterministico. Non legge e non interpreta testo.</summary>
    public sealed class Motore
    {
        private readonly Catalogo _catalogo;

        /// Versione del motore. Va aggiornata ad ogni modifica delle regole di calcolo:
        /// compare nelle impronte.
        public const string Versione = "motore-2";

        public Motore(Catalogo catalogo)
        {
            _catalogo = catalogo;
        }

        /// <summary>Calcola una scadenza. Non modifica regole, fascicolo o prove: solo esito e prova.
        /// <paramref name="scadenzaDi"/> fornisce la scadenza confermata di un'altra regola del catalogo
        /// per le regole a dipendenza (null per gli altri casi; assente -> bloccato).
        /// Ogni esito, anche bloccato o non supportato, porta propria regola e propria impronta.</summary>
        public EsitoCalcolo Calcola(Regola r, DatiCalcolo dati, Func<string, DateOnly?>? scadenzaDi = null)
        {
            // Rule key and fingerprints are set after the inner call, so blocked, conflicting and
            // unsupported results carry them too.
            var esito = CalcolaInterno(r, dati, scadenzaDi);
            esito.Regola = r.Chiave;
            esito.ImprontaRegola = r.ImprontaContenuto;
            // Impronta inclusiva: include l'impronta della regola, politica, calendario,
            // approvazione della politica, evento, durata, data prescritta, fatti, scadenza della
            // regola-base e versione del motore.
            esito.ImprontaInput = Json.Impronta(new
            {
                Regola = r.ImprontaContenuto,
                Politica = esito.Politica,
                Calendario = esito.Calendario,
                PoliticaApprovata = PoliticaDi(r)?.Approvata,
                Evento = dati.Evento is { } ev ? new { ev.Id, ev.Tipo, ev.Soggetto, ev.Data, ev.Ora, ev.Fuso, ev.Verifica } : null,
                DurataAssegnata = dati.DurataAssegnata,
                DataPrescritta = dati.DataPrescritta,
                ScadenzaBase = r.Vincolo.DipendeDaRegola is { } dip ? scadenzaDi?.Invoke(dip) : null,
                // ordine stabile per chiave: l'impronta non dipende dall'ordine con cui i fatti
                // sono stati letti o costruiti
                Fatti = dati.Fatti.Valori.OrderBy(k => k.Key, StringComparer.OrdinalIgnoreCase).ToList(),
                Versione = Versione
            });
            return esito;
        }

        /// <summary>
        /// Null when the rule names no policy or the catalogue lacks that version.
        /// </summary>
        private PoliticaComputo? PoliticaDi(Regola r) =>
            r.Vincolo.PoliticaId is null ? null : _catalogo.Politica(r.Vincolo.PoliticaId, r.Vincolo.PoliticaVersione);

        private EsitoCalcolo CalcolaInterno(Regola r, DatiCalcolo dati, Func<string, DateOnly?>? scadenzaDi)
        {
            if (r.Stato != StatoEditoriale.Attiva)
                return EsitoCalcolo.Blocca(r, $"Regola non attiva (stato: {r.Stato}): nessun calcolo operativo.");

            if (r.Dimostrativa && !_catalogo.ConsentiDimostrative)
                return EsitoCalcolo.Blocca(r, "Regola dimostrativa: esclusa dall'uso reale.");

            if (r.Giurisdizione != dati.Fascicolo.Giurisdizione)
                return EsitoCalcolo.Blocca(r,
                    $"Regola {r.Giurisdizione}, fascicolo {dati.Fascicolo.Giurisdizione}: non applicabile.");

            if (r.Regime is null)
                return EsitoCalcolo.Blocca(r, "Regime temporale della regola non definito.");
            switch (r.Regime.Valuta(dati.Fatti))
            {
                case Esito3.Esclusa: return EsitoCalcolo.Blocca(r, "Regola non applicabile al procedimento secondo il regime temporale.");
                case Esito3.Sconosciuta: return EsitoCalcolo.Blocca(r, "Applicazione temporale incerta: manca il dato che individua la disciplina.", r.Regime.CampoData);
            }

            // Condizioni: sono requisiti proposizionali a tre valori (si/no/sconosciuto).
            // Una esclusa blocca: la regola non si applica a questo procedimento.
            var escluse = r.Condizioni.Where(c => c.Valuta(dati.Fatti) == Esito3.Esclusa).ToList();
            // Excluded conditions are checked first, so an exclusion is reported even when other
            // conditions are unknown.
            if (escluse.Count > 0)
                return EsitoCalcolo.Blocca(r, "Condizione esclusa: " +
                    string.Join("; ", escluse.Select(c => c.Descrizione.Length > 0 ? c.Descrizione : c.Campo)));
            var sconosciute = r.Condizioni.Where(c => c.Valuta(dati.Fatti) == Esito3.Sconosciuta)
                .Select(c => c.Campo).ToArray();
            if (sconosciute.Length > 0)
                return EsitoCalcolo.Blocca(r, "Condizioni non verificabili con i dati disponibili.", sconosciute);

            // Dipendenze tra regole: ciclo -> bloccato; prerequisito assente -> bloccato.
            if (r.Vincolo.DipendeDaRegola != null)
            {
                // The cycle check runs before scadenzaDi is called here, so a circular chain is
                // reported as such and never counted from.
                var ciclo = _catalogo.CicloDa(r);
                if (ciclo != null)
                    return EsitoCalcolo.Blocca(r,
                        "Dipendenza circolare tra regole: " + string.Join(" -> ", ciclo));
                if (scadenzaDi?.Invoke(r.Vincolo.DipendeDaRegola) is null)
                    return EsitoCalcolo.Blocca(r,
                        $"Manca la scadenza confermata della regola {r.Vincolo.DipendeDaRegola} da cui questa dipende.",
                        $"scadenza:{r.Vincolo.DipendeDaRegola}");
            }

            switch (r.Vincolo.Tipo)
            {
                case TipoVincolo.AdempimentoImmediato:
                    return EsitoCalcolo.NonSupporta(r, "Adempimento immediato: attivita' di monitoraggio, nessuna data da calcolare.");

                case TipoVincolo.MonitoraggioDecisione:
                    return EsitoCalcolo.NonSupporta(r,
                        $"Termine a carico di: {r.Obbligato}. Monitoraggio, non adempimento del difensore.");

                case TipoVincolo.Intervallo:
                    return EsitoCalcolo.NonSupporta(r, "Intervallo: non ridotto a una sola data (non supportato dal motore 1).");

                case TipoVincolo.DataFissa:
                    return DataFissa(r, dati);

                case TipoVincolo.VincoloDiFase:
                {
                    // Non si calcola un termine: c'e' un'attivita' da svolgere all'udienza.
                    // La data viene dall'evento udienza verificato, mai indovinata.
                    var ev = dati.Evento;
                    // Requires all three: a hearing event, a known date and verified status.
                    // Otherwise the rule is blocked.
                    if (ev is { Tipo: TipoEvento.Udienza, Data: { } d, Verifica: StatoVerificaEvento.Verificato })
                    {
                        // Esito di fase: attivita' da compiere, senza scadenza numerica.
                        return new EsitoCalcolo
                        {
                            Stato = StatoCalcolo.Calcolato,
                            Data = d,
                            Passi = new List<string> { $"Attivita' da compiere all'udienza del {d:dd/MM/yyyy} (evento {ev.Id}). Nessun termine numerico." }
                        };
                    }
                    return EsitoCalcolo.Blocca(r,
                        "Vincolo di fase: data dell'udienza non disponibile o non verificata.", "udienza");
                }

                case TipoVincolo.TermineDaAssegnare:
                {
                    // Non si calcola il massimo di legge: serve il termine concretamente assegnato.
                    if (dati.DurataAssegnata is not { } durata)
                        return EsitoCalcolo.Blocca(r,
                            "Serve la durata concretamente assegnata dal giudice" +
                            (r.Vincolo.DurataMassima is { } m ? $"; il massimo di legge ({m}) non viene usato come durata." : "."),
                            "durata assegnata");
                    // A duration equal to the maximum is accepted; a greater one yields a conflict
                    // with no date.
                    if (r.Vincolo.DurataMassima is { } max && durata > max)
                        return new EsitoCalcolo
                        {
                            Stato = StatoCalcolo.Conflitto,
                            Motivi = new List<string> { $"Durata assegnata ({durata}) superiore al massimo della regola ({max}): verificare." }
                        };
                    return TermineRelativo(r, dati, durata, scadenzaDi);
                }

                case TipoVincolo.TermineRelativo:
                    // Senza durata numerica non si conta nulla: mai assumere anni o giorni.
                    if (r.Vincolo.Quantita is not { } q || q <= 0)
                        return EsitoCalcolo.Blocca(r, "Durata della regola non definita.");
                    return TermineRelativo(r, dati, q, scadenzaDi);

                default:
                    return EsitoCalcolo.NonSupporta(r, "Tipo di vincolo non gestito.");
            }
        }

        private EsitoCalcolo DataFissa(Regola r, DatiCalcolo dati)
        {
            // Both the date and its evidence are required; the date is never adjusted.
            if (dati.DataPrescritta is not { } d || dati.EvidenzaDataPrescritta is null)
                return EsitoCalcolo.Blocca(r, "Data fissa: manca la data del provvedimento o la sua evidenza.", "data prescritta");
            var esito = new EsitoCalcolo
            {
                Stato = StatoCalcolo.Calcolato,
                Data = d,
                Passi = new List<string> { $"Data prescritta dal provvedimento: {d:dd/MM/yyyy} (\"{dati.EvidenzaDataPrescritta.Citazione}\"). Nessun adeguamento." }
            };

            // Se la data prescritta cade in un giorno festivo del calendario della politica, non si
            // adegua la data prescritta: si segnala il conflitto con il calendario.
            var p = PoliticaDi(r);
            // The holiday check runs only with an approved policy that names a calendar, and an
            // approved calendar that covers the date. Otherwise the result stays computed without
            // it.
            if (p is { Approvata: true, CalendarioId: not null })
            {
                var cal = _catalogo.Calendario(p.CalendarioId, p.CalendarioVersione);
                if (cal != null && cal.Approvato && cal.Copre(d) && cal.Festivo(d))
                {
                    esito.Stato = StatoCalcolo.Conflitto;
                    esito.Calendario = cal.Chiave;
                    esito.Motivi.Add(
                        $"La data prescritta cade in un giorno festivo del calendario {cal.Chiave}: " +
                        "verificare; la data non e' stata modificata.");
                }
            }
            return esito;
        }

        private EsitoCalcolo TermineRelativo(Regola r, DatiCalcolo dati, int quantita,
                                             Func<string, DateOnly?>? scadenzaDi)
        {
            var vinc = r.Vincolo;
            DateOnly dies;
            var preamboloDecorrenza = new List<string>();

            if (vinc.DipendeDaRegola != null)
            {
                // Regola a dipendenza: il dies a quo e' la scadenza confermata della regola-base
                dies = scadenzaDi!(vinc.DipendeDaRegola)!.Value;
                preamboloDecorrenza.Add($"Decorrenza: scadenza confermata della regola {vinc.DipendeDaRegola}, {dies:dd/MM/yyyy}.");
            }
            else
            {
                if (dati.Evento is not { } ev)
                    return EsitoCalcolo.Blocca(r,
                        $"Manca l'evento iniziale ({r.Innesco.TipoEvento?.ToString() ?? "evento iniziale"}) e la sua prova.",
                        $"evento:{r.Innesco.TipoEvento?.ToString() ?? "evento iniziale"}");
                // A rule with no event type accepts any event type.
                if (r.Innesco.TipoEvento is { } te && ev.Tipo != te)
                    return EsitoCalcolo.Blocca(r, $"La regola decorre da {te}, l'evento indicato e' {ev.Tipo}: non sostituibile.", $"evento:{te}");
                if (ev.Verifica != StatoVerificaEvento.Verificato)
                    return EsitoCalcolo.Blocca(r, $"Evento {ev.Id} non verificato ({ev.Verifica}).", "verifica evento");
                if (r.Innesco.EvidenzaRichiesta && ev.Evidenze.Count == 0)
                    return EsitoCalcolo.Blocca(r, "Evento senza evidenza documentale.", "evidenza evento");
                // Soggetto richiesto dalla regola.
                if (r.Innesco.SoggettoRichiesto && string.IsNullOrWhiteSpace(ev.Soggetto))
                    return EsitoCalcolo.Blocca(r, "Evento senza il soggetto per cui rileva.", "soggetto evento");
                if (ev.Data is not { } evData)
                    return EsitoCalcolo.Blocca(r, "Data dell'evento non nota.", "data evento");
                // La precisione richiesta blocca quando l'evento non la soddisfa
                // (mai mezzanotte o fuso presunti).
                if (r.Innesco.PrecisioneRichiesta == PrecisioneData.Ora &&
                    (ev.Ora == null || string.IsNullOrEmpty(ev.Fuso)))
                    return EsitoCalcolo.Blocca(r, "La regola richiede ora e fuso dell'evento: non documentati (nessuna mezzanotte presunta).", "ora e fuso evento");
                dies = evData;
                preamboloDecorrenza.Add($"Evento iniziale: {ev.Tipo} del {dies:dd/MM/yyyy} per \"{ev.Soggetto}\" (evento {ev.Id}).");
            }

            // Hour units are refused only after the start event has passed its checks, so a
            // missing event is reported first.
            if (vinc.Unita == Unita.Ore)
                return EsitoCalcolo.NonSupporta(r, "Termini a ore non supportati dal motore 1.");

            if (vinc.PoliticaId == null)
                return EsitoCalcolo.Blocca(r, "Politica di computo non indicata nella regola: nessun criterio predefinito.", "politica di computo");
            var p = _catalogo.Politica(vinc.PoliticaId, vinc.PoliticaVersione);
            if (p == null)
                return EsitoCalcolo.Blocca(r, $"Politica {vinc.PoliticaId}@{vinc.PoliticaVersione} assente dal catalogo.", "politica di computo");
            if (!p.Approvata)
                return EsitoCalcolo.Blocca(r, "Politica " + p.Chiave + " non approvata.", "approvazione politica " + p.Chiave);
            if (p.Dimostrativa && !_catalogo.ConsentiDimostrative)
                return EsitoCalcolo.Blocca(r, "Politica dimostrativa: esclusa dall'uso reale.");
            bool sospensione;
            switch (vinc.Sospensione)
            {
                case ApplicabilitaSospensione.Applicabile:
                    sospensione = true;
                    break;
                case ApplicabilitaSospensione.Esclusa:
                    sospensione = false;
                    break;
                case ApplicabilitaSospensione.SecondoFatto:
                    // The fact is trimmed and lower-cased; only "si", "sì" or "no" are accepted. A
                    // missing field or fact blocks.
                    var valore = vinc.CampoSospensione == null ? null : dati.Fatti[vinc.CampoSospensione]?.Trim().ToLowerInvariant();
                    if (valore is not ("si" or "sì" or "no"))
                        return EsitoCalcolo.Blocca(r, "Applicabilita' della sospensione non nota.", vinc.CampoSospensione ?? "sospensione");
                    // Both "si" and "sì" mean the suspension applies.
                    sospensione = valore != "no";
                    break;
                default:
                    return EsitoCalcolo.Blocca(r, "Applicabilita' della sospensione non indicata nella regola.", "sospensione");
            }

            CalendarioFestivo? cal = null;
            // Without a calendar id cal stays null, and Conta then refuses backward counting or
            // any extension the policy requires.
            if (p.CalendarioId != null)
            {
                cal = _catalogo.Calendario(p.CalendarioId, p.CalendarioVersione);
                if (cal == null || !cal.Approvato)
                    return EsitoCalcolo.Blocca(r, "Calendario " + p.CalendarioId + " assente o non approvato.", "calendario festivo");
            }

            var risultato = Conta(dies, quantita, vinc.Unita, vinc.Direzione, vinc.GiorniLiberi,
                                  sospensione, p, cal, preamboloDecorrenza);
            risultato.Politica = p.Chiave;
            risultato.Calendario = cal?.Chiave;
            return risultato;
        }

        /// <summary>
        /// Conta un termine in avanti: delega al computo generale con direzione Avanti e senza giorni liberi.
        /// </summary>
        public static EsitoCalcolo Conta(DateOnly inizio, int n, Unita unita, bool sospensione,
                                         PoliticaComputo p, CalendarioFestivo? cal,
                                         List<string>? passi = null) =>
            Conta(inizio, n, unita, Direzione.Avanti, giorniLiberi: false, sospensione, p, cal, passi);

        /// <summary>
        /// Conta un termine nella direzione indicata. A ritroso restituisce l'ultimo giorno utile
        /// prima della data di riferimento. La politica deve disciplinare esplicitamente ogni aspetto
        /// del computo (giorno iniziale, festivi, sabato, mesi, sospensione): in mancanza il calcolo
        /// non e' supportato.
        /// </summary>
        public static EsitoCalcolo Conta(DateOnly riferimento, int n, Unita unita, Direzione direzione,
                                         bool giorniLiberi, bool sospensione, PoliticaComputo p,
                                         CalendarioFestivo? cal, List<string>? passi = null)
        {
            // Captures passi as a variable, so after the next line every refusal returns the steps
            // gathered so far, including the start-date lines built by the caller.
            EsitoCalcolo No(string motivo) => new EsitoCalcolo { Stato = StatoCalcolo.NonSupportato, Motivi = new List<string> { motivo }, Passi = passi };
            passi ??= new List<string>();
            bool aRitroso = direzione == Direzione.Indietro;
            int segno = aRitroso ? -1 : 1;

            // La politica deve decidere esplicitamente se il giorno iniziale/di riferimento si
            // computa. Blocco nell'ignoto, mai default.
            if (p.EscludeGiornoIniziale is not bool escluso)
                return No("Politica " + p.Chiave + " incompleta: inclusione del giorno iniziale non definita.");

            if (aRitroso)
            {
                // Computo a ritroso: nessuna sottrazione semplice. O la politica approvata
                // disciplina il computo a ritroso, o il calcolo si ferma.
                if (p.ARitroso != true)
                    return No("Politica " + p.Chiave + ": computo a ritroso non disciplinato (nessuna sottrazione semplice).");
                if (p.FestivoARitroso == FestivoARitroso.NonDefinito || p.SabatoARitroso is null)
                    return No("Politica " + p.Chiave + " incompleta: trattamento di festivi o sabato nei termini a ritroso non definito.");
                if (cal == null)
                    return No("Politica " + p.Chiave + ": termini a ritroso senza calendario festivo.");
            }
            else
            {
                if (giorniLiberi)
                    return No("Giorni liberi in avanti: combinazione non supportata dal motore (ambigua).");
                // Proroga delle scadenze che cadono in giorno festivo/di sabato.
                if (p.ProrogaFestivo is null || p.ProrogaSabato is null)
                    return No("Politica " + p.Chiave + " incompleta: trattamento di festivi o sabato non definito.");
                // A calendar is needed only when at least one extension flag is true.
                if (p.ProrogaFestivo == true || p.ProrogaSabato == true)
                    if (cal == null) return No("Politica " + p.Chiave + ": proroga prevista ma nessun calendario festivo.");
            }

            // Una politica approvata deve anche dichiararsi completa sulla sospensione: se quel
            // termine puo' sospendersi, la decisione sui feriali deve essere esplicita.
            if (sospensione && !p.SospensioneDefinita)
                return No("Sospensione applicabile ma non definita nella politica " + p.Chiave + ".");

            // Coverage is checked here for the reference date, and again for the computed date and
            // each extension step.
            if (cal != null && !cal.Copre(riferimento))
                return No($"Il calendario {cal.Chiave} non copre l'anno {riferimento.Year}.");

            DateOnly scadenza;

            if (unita is Unita.Mesi or Unita.Anni)
            {
                // Mesi/anni: richiede la politica esplicita (non definito -> non supportato).
                if (p.Mesi == PoliticaMesi.NonDefinito)
                    return No("Politica " + p.Chiave + ": computo a mesi/anni non definito (nessuna conversione in giorni).");
                if (giorniLiberi)
                    return No("Mesi/anni a giorni liberi: combinazione non supportata dal motore.");
                // Sospensione e termini a mesi: una politica approvata deve dichiarare se i
                // giorni coperti dalla sospensione allungano il termine. Senza quella decisione il
                // calcolo si ferma, mai un aggiustamento ad hoc.
                if (sospensione && (p.MesiAggiungonoSospensione != true || aRitroso))
                    return No("Termine a mesi/anni con sospensione: combinazione non disciplinata dalla politica.");
                // Termine a mesi che decorre durante la sospensione: non supportato.
                if (sospensione && p.InSospensione(riferimento))
                    return No("Termine a mesi che decorre durante la sospensione: caso non supportato dal motore.");
                int mesi = (unita == Unita.Anni ? n * 12 : n) * segno;
                int m = riferimento.Month + mesi;
                int anni = riferimento.Year + Math.DivRem(m - 1, 12, out int rem);
                // Math.DivRem truncates toward zero, so when m - 1 is negative the remainder is
                // negative too. Adding 12 and taking one year back keeps the month in 1..12;
                // without this, new DateOnly throws. Example: 15/01/2024 minus 2 months gives m -
                // 1 = -2, so quotient 0 and remainder -2, corrected to 10 in 2023, which is
                // 15/11/2023.
                if (rem < 0) { rem += 12; anni--; }
                int m0 = rem + 1;
                int gMax = DateTime.DaysInMonth(anni, m0);
                // The day is clamped to the length of the arrival month. Example: 31/01/2024 plus
                // 1 month gives 29/02/2024 (leap year); the step below records the clamp.
                scadenza = new DateOnly(anni, m0, Math.Min(riferimento.Day, gMax));
                var arrivoMesi = scadenza;
                passi.Add($"{n} {(unita == Unita.Anni ? "anni" : "mesi")} " +
                          $"{(aRitroso ? "prima del" : "dal")} " +
                          $"{riferimento:dd/MM/yyyy}: {scadenza:dd/MM/yyyy}" +
                          (scadenza.Day != riferimento.Day ? $" (giorno {riferimento.Day} inesistente nel mese di arrivo: ultimo giorno del mese, politica {p.Chiave})." : "."));
                if (sospensione)
                {
                    // Sospensione dentro i mesi: aggiungi i giorni caduti nel periodo fino a un
                    // punto fisso. The reference date is outside the suspension (checked above), so
                    // every year has a day that stops the extension and the loop ends.
                    while (true)
                    {
                        int agg = 0;
                        // Counts suspended days from the day after the reference date up to and
                        // including the current candidate.
                        for (var g = riferimento.AddDays(1); g <= scadenza; g = g.AddDays(1))
                            if (p.InSospensione(g)) agg++;
                        var futura = arrivoMesi.AddDays(agg);
                        if (futura == scadenza) { if (agg > 0) passi.Add($"Sospensione: aggiunti {agg} giorni caduti nel periodo: {scadenza:dd/MM/yyyy}."); break; }
                        scadenza = futura;
                    }
                    // After the extension, a date inside the suspension is refused instead of
                    // being moved.
                    if (p.InSospensione(scadenza))
                        return No("La scadenza cade nella sospensione: caso non supportato dal motore.");
                }
            }
            else if (unita == Unita.Giorni)
            {
                // With the first day excluded, counting starts from the reference date itself.
                // With it included, counting starts one step before it, so the first step lands on
                // it. Example forward, 10 days from 01/03: excluded gives 11/03, included gives
                // 10/03.
                scadenza = escluso ? riferimento : riferimento.AddDays(-segno);
                passi.Add((aRitroso ? $"Giorno di riferimento ({riferimento:dd/MM/yyyy}) " : "Giorno iniziale ") +
                          (escluso ? "escluso dal computo." : "incluso nel computo."));
                // I giorni di sospensione non si contano. A giorni liberi si conta un giorno in
                // piu', cosi' tra le due date restano n giorni interi.
                int scarto = giorniLiberi ? n + 1 : n;
                int conteggiati = 0, sospesi = 0;
                DateOnly? primoSospeso = null, ultimoSospeso = null;
                while (conteggiati < scarto)
                {
                    scadenza = scadenza.AddDays(segno);
                    // Suspended days are stepped over without counting. Going backward they are
                    // met latest-first, which is why the step below swaps the first and last dates
                    // to print the range in calendar order.
                    if (sospensione && p.InSospensione(scadenza)) { sospesi++; primoSospeso ??= scadenza; ultimoSospeso = scadenza; }
                    else conteggiati++;
                }
                if (sospesi > 0)
                    passi.Add($"Sospensione: {sospesi} giorni non computati ({(aRitroso ? ultimoSospeso : primoSospeso):dd/MM/yyyy} - {(aRitroso ? primoSospeso : ultimoSospeso):dd/MM/yyyy}).");
                passi.Add(aRitroso
                    ? $"{n} giorni{(giorniLiberi ? " liberi" : "")} prima del {riferimento:dd/MM/yyyy}: ultimo giorno utile {scadenza:dd/MM/yyyy}" +
                      (giorniLiberi ? $" (tra le due date restano {n} giorni liberi)." : ".")
                    : $"{n} giorni di calendario: ultimo giorno {scadenza:dd/MM/yyyy}.");
            }
            else return No("Unita' non supportata.");

            // Proroga: solo in avanti. A ritroso la regola e' di segno opposto (anticipo),
            // secondo la politica.
            if (cal != null && !cal.Copre(scadenza)) return No($"Il calendario {cal.Chiave} non copre l'anno {scadenza.Year}.");
            int spostamenti = 0;
            if (!aRitroso)
            {
                // Moves the date forward one day while it is a holiday or a Saturday, as the
                // policy's flags require. When a flag is true, cal is non-null because of the
                // earlier check. Coverage is rechecked on each step, and more than 30 steps is
                // refused.
                while (cal != null && ((p.ProrogaFestivo == true && cal.Festivo(scadenza)) || (p.ProrogaSabato == true && scadenza.DayOfWeek == DayOfWeek.Saturday)))
                {
                    var prec = scadenza;
                    scadenza = scadenza.AddDays(1);
                    if (!cal.Copre(scadenza)) return No($"Il calendario {cal.Chiave} non copre l'anno {scadenza.Year}.");
                    passi.Add($"{prec:dd/MM/yyyy} {Giorno(prec, cal)}: proroga al {scadenza:dd/MM/yyyy}.");
                    if (++spostamenti > 30) return No("Proroga oltre 30 giorni: calendario incoerente.");
                }
                if (sospensione && p.InSospensione(scadenza))
                    return No("La proroga fa cadere la scadenza nella sospensione: caso non supportato dal motore.");
            }
            // A ritroso: anticipo al primo giorno lavorativo anteriore quando l'arrivo cade in
            // giorno festivo/di sabato, secondo la politica della regola (mai anticipi impliciti).
            else if (p.FestivoARitroso == FestivoARitroso.Anticipa)
            {
                // cal is non-null here: backward counting already refused a missing calendar.
                // Saturdays move only if the policy sets SabatoARitroso.
                while (cal.Festivo(scadenza) || (p.SabatoARitroso == true && scadenza.DayOfWeek == DayOfWeek.Saturday))
                {
                    var prec = scadenza;
                    scadenza = scadenza.AddDays(-1);
                    if (!cal.Copre(scadenza)) return No($"Il calendario {cal.Chiave} non copre l'anno {scadenza.Year}.");
                    passi.Add($"{prec:dd/MM/yyyy} {Giorno(prec, cal)}: termine a ritroso anticipato al {scadenza:dd/MM/yyyy} (politica {p.Chiave}).");
                    if (++spostamenti > 30) return No("Anticipo oltre 30 giorni: calendario incoerente.");
                }
                if (sospensione && p.InSospensione(scadenza))
                    return No("L'anticipo fa cadere la scadenza nella sospensione: caso non supportato dal motore.");
            }
            else if (cal.Festivo(scadenza) || scadenza.DayOfWeek == DayOfWeek.Saturday)
                passi.Add($"{scadenza:dd/MM/yyyy} {Giorno(scadenza, cal)}: nessun adeguamento (politica {p.Chiave}).");

            return new EsitoCalcolo { Stato = StatoCalcolo.Calcolato, Data = scadenza, Passi = passi };
        }

        /// <summary>
        /// Sunday is tested first. A Saturday counts as "festivo" only if it is a fixed feast or an
        /// additional day; a Saturday that is a holiday only by some other calendar rule, or that
        /// was moved by the Saturday flag, is labelled "sabato".
        /// </summary>
        private static string Giorno(DateOnly d, CalendarioFestivo cal)
        {
            if (d.DayOfWeek == DayOfWeek.Sunday) return "domenica";
            if (cal.FesteFisse.Contains(d.ToString("MM-dd")) || cal.GiorniAggiuntivi.Contains(d) ||
                (cal.Festivo(d) && d.DayOfWeek != DayOfWeek.Saturday)) return "festivo";
            return "sabato";
        }

        /// <summary>
        /// Verifica "casi attesi" di una politica: ogni caso dichiarato deve produrre il risultato atteso.
        /// Restituisce gli errori (vuoti = ok).
        /// </summary>
        public static List<string> VerificaCasiAttesi(PoliticaComputo p, CalendarioFestivo? cal)
        {
            var errori = new List<string>();
            foreach (var c in p.CasiAttesi)
            {
                // Runs without start-date lines. Any non-computed status counts as a failure, and
                // the message then shows the status in place of a date.
                var r = Conta(c.Evento, c.Quantita, c.Unita, c.Direzione, c.GiorniLiberi, c.Sospensione, p, cal);
                if (r.Stato != StatoCalcolo.Calcolato || r.Data != c.Atteso)
                    errori.Add($"{c.Id}: atteso {c.Atteso:dd/MM/yyyy}, ottenuto {(r.Data is { } d ? d.ToString("dd/MM/yyyy") : r.Stato.ToString())} {string.Join(" ", r.Motivi)}");
            }
            return errori;
        }
    }

    /// <summary>Caso atteso di una politica di computo: il motore deve riprodurre esattamente
    /// la data attesa.</summary>
    public sealed class CasoAtteso
    {
        public string Id { get; set; } = "";
        /// <summary>
        /// Reference date passed to Conta: the start of the count, or the date counted back from.
        /// </summary>
        public DateOnly Evento { get; set; }
        public int Quantita { get; set; }
        public Unita Unita { get; set; }
        public Direzione Direzione { get; set; }
        public bool GiorniLiberi { get; set; }
        public bool Sospensione { get; set; }
        public DateOnly Atteso { get; set; }
        public string Nota { get; set; } = "";
    }
}
