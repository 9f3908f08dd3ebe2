/*
 * Keeps the deadline file of each case. Documents are stored by content hash, and extracted
 * candidates, registry hearings and declared events become proposals. Each proposal's evidence is
 * checked against a stored text version, and Motore evaluates the proposal against the catalog
 * rule it names. Each public change checks the user's rights, writes a history entry stamped with
 * the proposal's revision and, for edits, compares the revision the caller saw. Changes to facts,
 * events or rules re-evaluate open proposals, mark confirmed ones for review and cascade to
 * dependent proposals. Confirmed, current proposals with a date are written to an external
 * calendar.
 */
namespace BririRa.Scadenze;

/// <summary>Fascicolo di termini processuali e preclusioni.</summary>
public sealed class Scadenzario
{
    /// <summary>
    /// The archive is the single store here: documents, events, proposals, per-file facts and
    /// agenda entries all live in its collections and are changed in place.
    /// </summary>
    private ArchivioScadenze archivio;
    /// <summary>
    /// Catalog of rules; Valuta looks up the active version of a proposal's rule on every
    /// evaluation, and InvalidaAMonte uses it to find rule dependencies.
    /// </summary>
    private Catalogo catalogo;
    /// <summary>
    /// Authorization source: PuoLeggere gates reads and list filters, PuoConfermare gates the
    /// changes.
    /// </summary>
    private IAutorizzazioni aut;
    /// <summary>
    /// Optional clock; when null, Adesso uses the system time, so a supplied function fixes every
    /// timestamp written by this class.
    /// </summary>
    private Func<DateTimeOffset>? orologio;
    /// <summary>
    /// Built in the constructor from the same catalog, so engine and lookups see the same rules.
    /// </summary>
    private readonly Motore motore;

    /// <summary>
    /// Registry-verified events carry a VerificatoDa that begins with this text: AggiornaDaUdienze
    /// writes it and later matches it by prefix.
    /// </summary>
    public const string VerificaRegistro = "registro ufficiale";
    public Scadenzario(ArchivioScadenze archivio, Catalogo catalogo, IAutorizzazioni aut,
                       Func<DateTimeOffset>? orologio = null)
    {
        this.archivio = archivio; this.catalogo = catalogo; this.aut = aut; this.orologio = orologio;
        motore = new Motore(catalogo);
    }
    private DateTimeOffset Adesso => orologio?.Invoke() ?? DateTimeOffset.Now;
    public ArchivioScadenze Archivio => archivio;

    // ---------------- accesso ----------------
    private void Leggere(string utente, string chiave)
    { if (!aut.PuoLeggere(utente, chiave)) throw new ErroreScadenze("Accesso al fascicolo non autorizzato."); }
    /// <summary>
    /// Write check; it throws instead of returning false, and callers run it before changing
    /// anything.
    /// </summary>
    private void Scrivere(string utente, string chiave)
    { if (!aut.PuoConfermare(utente, chiave)) throw new ErroreScadenze("Operazione sul fascicolo non autorizzata."); }
    /// <summary>
    /// Looks a proposal up by Id across the whole archive, then applies the read or write check on
    /// that proposal's own file key; an unknown Id fails before any authorization check.
    /// </summary>
    private Proposta Trova(string utente, string id, bool scrittura = true)
    {
        var p = archivio.Proposte.FirstOrDefault(x => x.Id == id) ?? throw new ErroreScadenze("Proposta non trovata.");
        if (scrittura) Scrivere(utente, p.ChiaveArchivio); else Leggere(utente, p.ChiaveArchivio);
        return p;
    }
    /// <summary>
    /// Records the proposal's Revisione at the moment of the call, so callers that bump the
    /// revision first log the new number.
    /// </summary>
    private void Annota(Proposta p, string attore, string azione, string dettaglio = "") =>
        p.Storico.Add(new VoceStorico { Quando = Adesso, Attore = attore, Azione = azione, Dettaglio = dettaglio,
                                        Revisione = p.Revisione });

    // ---------------- documenti ----------------
    /// <summary>Acquisisce un testo lettura come documento del fascicolo: punto unico, anche per l'OCR.
    /// Se il documento esiste gia' (stessa impronta del file) vi aggiunge una versione di testo.</summary>
    public (DocumentoAcquisito documento, bool nuovo) AcquisisciDocumento(string utente, RiferimentoFascicolo rif,
        string nomeFile, byte[] contenuto, string provenienza, string testo, EsitoLettura lettura,
        bool ocr, string metodo, string? percorso = null)
    {
        // The write right on the target file is checked before anything is hashed or added.
        Scrivere(utente, rif.ChiaveArchivio);
        var impronta = Json.Sha256(contenuto);
        // The id mixes the file key with the content hash: identical bytes filed under two cases
        // become two documents, while the same bytes in the same case find the existing one. Only
        // the first 16 characters of the hash are kept.
        var id = "doc-" + Json.Sha256(rif.ChiaveArchivio + "|" + impronta)[..16];
        var doc = archivio.Documenti.FirstOrDefault(x => x.Id == id);
        var nuovo = doc is null;
        if (doc is null)
        {
            doc = new DocumentoAcquisito { Id = id, ChiaveFascicolo = rif.ChiaveArchivio, NomeFile = nomeFile,
                Percorso = percorso, Impronta = impronta, Provenienza = provenienza, AcquisitoIl = Adesso };
            archivio.Documenti.Add(doc);
        }
        var improntaTesto = Json.Sha256(testo);
        // A text version is added only when the current text's hash or reading outcome differs;
        // with no current text the first comparison is already true. Versions are numbered Count +
        // 1, so the first is 1.
        if (doc.TestoCorrente?.Impronta != improntaTesto || doc.TestoCorrente.Lettura != lettura)
            doc.Testi.Add(new VersioneTesto { Versione = doc.Testi.Count + 1, Testo = testo,
                Lettura = lettura, Ocr = ocr, Metodo = metodo, Impronta = improntaTesto });
        // nuovo reports whether the document was created, not whether a text version was added.
        return (doc, nuovo);
    }
    private DocumentoAcquisito Doc(string id) =>
        archivio.Documenti.FirstOrDefault(x => x.Id == id) ?? throw new ErroreScadenze("Documento non trovato: " + id);
    /// <summary>
    /// Each evidence must name an existing document of the same file and a text version that exists
    /// and that CorrispondeA accepts; the first failure throws, and an empty sequence passes.
    /// </summary>
    private void ControllaEvidenze(IEnumerable<Evidenza> evidenze, string chiave)
    {
        foreach (var e in evidenze)
        {
            var doc = Doc(e.DocumentoId);
            if (doc.ChiaveFascicolo != chiave)
                throw new ErroreScadenze("Evidenza di un documento di un altro fascicolo.");
            var versione = doc.Testi.FirstOrDefault(x => x.Versione == e.VersioneTesto);
            if (versione is null || !e.CorrispondeA(versione))
                throw new ErroreScadenze($"Evidenza non corrispondente al testo del documento ({doc.NomeFile}): \"{e.Citazione}\".");
        }
    }

    // ---------------- estrazioni ----------------
    /// <summary>Estrazione sostitutiva per un documento: le proposte diventano 'Estratta' e si ricalcolano.</summary>
    public List<Proposta> RegistraEstrazione(string utente, string documentoId, IReadOnlyList<CandidatoEstratto> candidati)
    {
        // The document is resolved before the write check, so an unknown id fails with "Documento
        // non trovato" whatever the user's rights.
        var doc = Doc(documentoId);
        Scrivere(utente, doc.ChiaveFascicolo);
        var versione = doc.TestoCorrente ?? throw new ErroreScadenze("Documento senza testo letto.");
        // Any candidate gives ConCandidati; with none, an unreadable current text gives
        // TestoNonLeggibile, otherwise Vuota.
        doc.Estrazione = candidati.Count > 0 ? EsitoEstrazione.ConCandidati
            : versione.Lettura == EsitoLettura.Illeggibile
            ? EsitoEstrazione.TestoNonLeggibile : EsitoEstrazione.Vuota;

        // Rebuilt from the archive key with an empty second argument; only its Rg is used below.
        var rif = RiferimentoFascicolo.DaChiaveArchivio(doc.ChiaveFascicolo, "");
        // Returned list: both reused and newly created proposals.
        var nuove = new List<Proposta>();
        // Only the proposals created in this call; they are the ones evaluated at the end.
        var valutate = new List<Proposta>();
        foreach (var cr in candidati)
        {
            // A candidate without evidence stops the call with an error; candidates earlier in the
            // list have already been added to the archive.
            if (cr.Evidenze.Count == 0)
                throw new ErroreScadenze("Candidato \"" + cr.Attivita + "\" senza evidenza.");
            ControllaEvidenze(cr.Evidenze, doc.ChiaveFascicolo);
            // Identity is the file key, the trimmed lower-case activity and each evidence's
            // document, text version, start and length in order. The same activity cited at the
            // same span yields the same id on a second run, while moving one offset yields a new
            // proposal.
            var id = "pr-" + Json.Sha256(string.Join("|",
                doc.ChiaveFascicolo, cr.Attivita.Trim().ToLowerInvariant(),
                string.Join(",", cr.Evidenze.Select(e => $"{e.DocumentoId}:{e.VersioneTesto}:{e.Inizio}:{e.Lunghezza}"))))[..16];
            // identita' stabile: una proposta gia' estratta non viene duplicata
            var gia = archivio.Proposte.FirstOrDefault(x => x.Id == id);
            // An existing proposal is returned as it stands: no history entry and no
            // re-evaluation, whatever its state.
            if (gia is not null) { nuove.Add(gia); continue; }
            // Fixed dates become DataPrescritta, phase constraints VincoloDiFase, immediate tasks
            // and decision monitoring Monitoraggio; any other constraint depends on who is bound:
            // a party gives PreclusioneProbabile, anyone else TerminePossibile.
            var p = new Proposta
            {
                Id = id, ChiaveArchivio = doc.ChiaveFascicolo, Rg = rif.Rg, Attivita = cr.Attivita,
                Tipo = cr.Vincolo switch
                {
                    TipoVincolo.DataFissa => TipoProposta.DataPrescritta,
                    TipoVincolo.VincoloDiFase => TipoProposta.VincoloDiFase,
                    TipoVincolo.AdempimentoImmediato or TipoVincolo.MonitoraggioDecisione => TipoProposta.Monitoraggio,
                    _ => cr.Obbligato == SoggettoObbligato.Parte ? TipoProposta.PreclusioneProbabile : TipoProposta.TerminePossibile,
                },
                Obbligato = cr.Obbligato,
                RegolaId = cr.RegolaSuggerita,
                Evidenze = cr.Evidenze, Candidato = cr, DataPrescritta = cr.DataEspressa,
            };
            // The history notes which text version the extraction came from and whether it was OCR
            // text.
            Annota(p, utente, "estratta", $"Dal documento {doc.NomeFile} (testo v{versione.Versione}" +
                (versione.Ocr ? ", OCR" : "") + ").");
            archivio.Proposte.Add(p);
            nuove.Add(p); valutate.Add(p);
        }
        // conflitti: stessa attivita', date diverse
        foreach (var g in archivio.Proposte.Where(x => x.ChiaveArchivio == doc.ChiaveFascicolo && x.Aperta)
                     .GroupBy(x => x.Attivita.Trim().ToLowerInvariant())
                     .Where(g => g.Select(p => p.DataPrescritta).Distinct().Count() > 1))
            foreach (var p in g)
            {
                // The scan covers every open proposal of the file, not only this run's. A null
                // prescribed date counts as one distinct value, so a dated and an undated proposal
                // for the same activity conflict. Each member receives the same reason listing
                // every date with its first citation.
                var motivo = "Date diverse per la stessa attivita': " +
                             string.Join(" / ", g.Select(x => $"{x.DataPrescritta:dd/MM/yyyy} (\"{x.Evidenze.FirstOrDefault()?.Citazione}\")"));
                // Only a changed reason replaces the list, sets InConflitto and bumps the
                // revision, so rerunning with the same set writes no new history entries.
                if (!p.Conflitti.Contains(motivo))
                {
                    p.Conflitti.Clear(); p.Conflitti.Add(motivo);
                    p.Istruttoria = StatoIstruttoria.InConflitto; p.Revisione++;
                    Annota(p, utente, "conflitto", motivo);
                }
            }
        // Evaluation comes after the conflict pass; Valuta keeps InConflitto while Conflitti is
        // non-empty, so new conflicting proposals stay blocked.
        foreach (var p in valutate) Valuta(p, utente);
        return nuove;
    }

    // ---------------- eventi e fatti ----------------
    /// <summary>Registra un evento processualmente rilevante; non lo conferma automaticamente.</summary>
    public (EventoProcessuale evento, bool nuovo) AggiungiEvento(string utente, RiferimentoFascicolo rif, EventoProcessuale e)
    {
        Scrivere(utente, rif.ChiaveArchivio);
        // The file key is stamped on the incoming object even when it turns out to be a duplicate
        // and is discarded.
        e.ChiaveFascicolo = rif.ChiaveArchivio;
        // A time without a time zone is rejected; a date alone is accepted.
        if (e.Ora is not null && string.IsNullOrEmpty(e.Fuso))
            throw new ErroreScadenze("Ora dell'evento senza fuso.");
        ControllaEvidenze(e.Evidenze, rif.ChiaveArchivio);
        // Duplicates are found by IdentitaLogica across the whole archive.
        var esistente = archivio.Eventi.FirstOrDefault(x => x.IdentitaLogica == e.IdentitaLogica);
        if (esistente is not null)
        {
            // Only evidences whose document and start offset are not already present are merged;
            // length and text version are not compared, so a citation starting at the same offset
            // of the same document is dropped.
            foreach (var ev in e.Evidenze.Where(ev => !esistente.Evidenze.Any(x => x.DocumentoId == ev.DocumentoId && x.Inizio == ev.Inizio)))
                esistente.Evidenze.Add(ev);
            return (esistente, false);
        }
        // Uses the first 16 characters of IdentitaLogica, which must be at least that long or the
        // range throws.
        e.Id = "ev-" + e.IdentitaLogica[..16];
        // Whatever state the caller set, a new event starts as DaVerificare; here VerificaEvento
        // and AggiornaDaUdienze mark events verified.
        e.Verifica = StatoVerificaEvento.DaVerificare;
        archivio.Eventi.Add(e);
        return (e, true);
    }
    /// <summary>
    /// Marks the event verified by this user without a revision check, then bumps and re-evaluates
    /// each open proposal that links it; confirmed proposals are left as they are.
    /// </summary>
    public void VerificaEvento(string utente, string eventoId)
    {
        var e = archivio.Eventi.FirstOrDefault(x => x.Id == eventoId) ?? throw new ErroreScadenze("Evento non trovato.");
        Scrivere(utente, e.ChiaveFascicolo);
        e.Verifica = StatoVerificaEvento.Verificato; e.VerificatoDa = utente; e.VerificatoIl = Adesso;
        foreach (var p in archivio.Proposte.Where(p => p.EventiIds.Contains(eventoId) && p.Aperta))
        { p.Revisione++; Valuta(p, utente); }
    }
    /// <summary>
    /// Stores one file-level fact and propagates it to the file's proposals.
    /// </summary>
    public void ImpostaFatto(string utente, RiferimentoFascicolo rif, string campo, string valore)
    {
        Scrivere(utente, rif.ChiaveArchivio);
        // The facts container for a file is created on its first write.
        if (!archivio.Fatti.TryGetValue(rif.ChiaveArchivio, out var fatti))
            archivio.Fatti[rif.ChiaveArchivio] = fatti = new FattiFascicolo();
        // An unchanged value returns here without touching any proposal.
        if (fatti[campo] == valore) return;
        fatti.Valori[campo] = valore;
        foreach (var p in archivio.Proposte.Where(p => p.ChiaveArchivio == rif.ChiaveArchivio))
        {
            // Open proposals are re-evaluated with the new fact, confirmed ones are only flagged
            // for review, and excluded ones are left alone.
            if (p.Aperta) { p.Revisione++; Valuta(p, utente); }
            else if (p.Istruttoria == StatoIstruttoria.Confermata)
                DaRivedere(p, utente, $"Cambiato il dato del fascicolo \"{campo}\".");
        }
    }
    /// <summary>Collega a una proposta un evento del fascicolo, ne ricalcola l'esito e la rimette in istruttoria.</summary>
    public void CollegaEvento(string utente, string propostaId, int revisioneAttesa, string eventoId)
    {
        // Modificabile applies the write check, the revision match and the open-state check.
        var p = Modificabile(utente, propostaId, revisioneAttesa);
        // The event must belong to the proposal's own file.
        var e = archivio.Eventi.FirstOrDefault(x => x.Id == eventoId && x.ChiaveFascicolo == p.ChiaveArchivio)
                ?? throw new ErroreScadenze("Evento non trovato nel fascicolo.");
        // The list is not duplicated, but the revision is bumped and history written even when the
        // event was already linked.
        if (!p.EventiIds.Contains(e.Id)) p.EventiIds.Add(e.Id);
        p.Revisione++;
        Annota(p, utente, "evento collegato", $"{e.Tipo} {e.Data:dd/MM/yyyy} ({e.Id})");
        Valuta(p, utente);
    }
    /// <summary>Imposta la regola da usare (quand'e' stata duplicata dalla finestra di contesto).</summary>
    public void ImpostaRegola(string utente, string propostaId, int revisioneAttesa, string regolaId)
    {
        // The rule id is not checked here; an inactive or unknown id shows up in Valuta as missing
        // data.
        var p = Modificabile(utente, propostaId, revisioneAttesa);
        p.RegolaId = regolaId; p.Revisione++;
        Annota(p, utente, "regola indicata", regolaId);
        Valuta(p, utente);
    }
    public void ImpostaDurataAssegnata(string utente, string propostaId, int revisioneAttesa, int giorni, Evidenza evidenza)
    {
        var p = Modificabile(utente, propostaId, revisioneAttesa);
        // The evidence must match a stored text of this file before the duration is set; it is
        // appended to the proposal's own evidence list.
        ControllaEvidenze(new[] { evidenza }, p.ChiaveArchivio);
        p.DurataAssegnata = giorni; p.Evidenze.Add(evidenza); p.Revisione++;
        Annota(p, utente, "durata assegnata", $"{giorni} (\"{evidenza.Citazione}\")");
        Valuta(p, utente);
    }

    /// <summary>Durata assegnata annotata a mano dalla finestra di contesto: crea un documento reale
    /// di tipo “inserimento manuale” nel fascicolo con una traccia che nomina l'autore, e vi collega
    /// l'evidenza cosi' che valga come le altre (deposito, decreto).</summary>
    public void ImpostaDurataDichiarata(string utente, string propostaId, int revisioneAttesa, int giorni, string provvedimento)
    {
        // Zero or negative days are rejected before the proposal is loaded.
        if (giorni <= 0) throw new ErroreScadenze("Indicare i giorni assegnati dal giudice.");
        var p = Modificabile(utente, propostaId, revisioneAttesa);
        var rif = RiferimentoDi(p);
        // The text carries the author and the time to the minute. The document id derives from
        // these bytes, so declarations made in different minutes become distinct documents. The
        // citation below is exactly the opening sentence of this text.
        var testo = $"Durata assegnata dal giudice: {giorni} giorni. {provvedimento.Trim()}".Trim() +
                    $" (dichiarazione inserita da {utente} il {Adesso:dd/MM/yyyy HH:mm})";
        // Acquiring the document leaves the proposal's revision untouched, so p.Revisione below is
        // still the value Modificabile accepted.
        var doc = AcquisisciDocumento(utente, rif, "dichiarazione",
            System.Text.Encoding.UTF8.GetBytes(testo), "inserimento manuale", testo,
            EsitoLettura.Completa, false, "inserimento manuale").documento;
        var citazione = $"Durata assegnata dal giudice: {giorni} giorni.";
        // The nested call repeats the checks with the current revision, then validates the
        // evidence found in the new document.
        ImpostaDurataAssegnata(utente, propostaId, p.Revisione, giorni,
            Evidenza.Trova(doc, citazione, "inserimento manuale"));
    }

    /// <summary>
    /// Rebuilds a file reference from a proposal's archive key and Rg.
    /// </summary>
    private static RiferimentoFascicolo RiferimentoDi(Proposta p) =>
        RiferimentoFascicolo.DaChiaveArchivio(p.ChiaveArchivio, p.Rg);
    /// <summary>Controllo comune a tutte le modifiche di una proposta aperta: scrittura e revisione
    /// osservata (rifiuta se nel frattempo e' cambiata).</summary>
    private Proposta Modificabile(string utente, string id, int revisioneAttesa)
    {
        var p = Trova(utente, id);
        // Optimistic concurrency: every change bumps Revisione, so a caller that loaded revision 4
        // fails once anyone has moved it to 5 and must reload.
        if (p.Revisione != revisioneAttesa)
            throw new ErroreScadenze($"La proposta e' cambiata (revisione {p.Revisione}, vista {revisioneAttesa}): ricaricare e rivedere.");
        if (!p.Aperta) throw new ErroreScadenze("Proposta gia' confermata o esclusa: usare Ricalcola.");
        return p;
    }

    /// <summary>
    /// Recomputes one proposal's outcome and derives its review state; it checks neither rights nor
    /// revision, which callers handle.
    /// </summary>
    private void Valuta(Proposta p, string attore)
    {
        var rif = RiferimentoFascicolo.DaChiaveArchivio(p.ChiaveArchivio, p.Rg);
        // Manual proposals keep their state and get neither an outcome nor a history entry.
        if (p.Tipo == TipoProposta.Manuale) return; // dato messo a mano: nulla da calcolare
        var regola = p.RegolaId is null ? null : catalogo.RegolaAttiva(p.RegolaId);
        EsitoCalcolo esito;
        // Without an active rule no calculation runs: monitoring proposals get NonSupportato,
        // which maps to ready for review below; other types get DatiMancanti and end Incompleta.
        if (regola is null)
            esito = new EsitoCalcolo { Stato = p.Tipo == TipoProposta.Monitoraggio ? StatoCalcolo.NonSupportato : StatoCalcolo.DatiMancanti,
                Regola = p.RegolaId ?? "",
                Motivi = new() { p.RegolaId is null ? "Nessuna regola attiva indicata." : $"Regola {p.RegolaId} non attiva nel catalogo." },
                DatiMancanti = p.Tipo == TipoProposta.Monitoraggio ? new() : new() { "regola applicabile approvata" } };
        else
        {
            // Picks the last linked event that fits the rule: a hearing for phase constraints,
            // otherwise the rule's trigger event type. Linked ids no longer in the archive are
            // skipped.
            var ev = p.EventiIds.Select(id => archivio.Eventi.FirstOrDefault(e => e.Id == id))
                     .LastOrDefault(e => e is not null && (regola.Vincolo.Tipo == TipoVincolo.VincoloDiFase
                                            ? e.Tipo == TipoEvento.Udienza
                                            : e.Tipo == regola.Innesco.TipoEvento));
            // Fallback to the last linked event of any type, so the engine still receives an event
            // when none matches the trigger.
            ev ??= p.EventiIds.Select(id => archivio.Eventi.FirstOrDefault(e => e.Id == id)).LastOrDefault(e => e is not null);
            // A fresh facts object receives copies of the file facts, so the evento.* keys added
            // below never reach the archive.
            var fatti = new FattiFascicolo();
            foreach (var (k, v) in archivio.Fatti.GetValueOrDefault(p.ChiaveArchivio)?.Valori ?? new())
                fatti.Valori[k] = v;
            if (ev is not null)
            {
                // Event attributes appear as evento.<name>, e.g. tipo_udienza becomes
                // evento.tipo_udienza; the date, when present, becomes evento.data in yyyy-MM-dd
                // form.
                foreach (var (k, v) in ev.Attributi) fatti.Valori["evento." + k] = v;
                if (ev.Data is { } de) fatti.Valori["evento.data"] = de.ToString("yyyy-MM-dd");
            }
            // The prescribed-date evidence passed is the proposal's first evidence, and only when
            // a prescribed date exists; ScadenzaConfermata lets the engine read confirmed
            // deadlines of the same file.
            esito = motore.Calcola(regola, new DatiCalcolo
            {
                Fascicolo = rif, Fatti = fatti, Evento = ev, DurataAssegnata = p.DurataAssegnata,
                DataPrescritta = p.DataPrescritta, EvidenzaDataPrescritta = p.DataPrescritta is null ? null : p.Evidenze.FirstOrDefault(),
            }, ScadenzaConfermata(p.ChiaveArchivio));
        }
        p.Esito = esito;
        // Recorded conflicts win over any outcome. Otherwise Calcolato gives ready for review, an
        // engine conflict InConflitto, NonSupportato gives ready only for monitoring, and every
        // other state Incompleta.
        p.Istruttoria = p.Conflitti.Count > 0 ? StatoIstruttoria.InConflitto
            : esito.Stato switch
            {
                StatoCalcolo.Calcolato => StatoIstruttoria.ProntaPerRevisione,
                StatoCalcolo.Conflitto => StatoIstruttoria.InConflitto,
                StatoCalcolo.NonSupportato when p.Tipo == TipoProposta.Monitoraggio => StatoIstruttoria.ProntaPerRevisione,
                _ => StatoIstruttoria.Incompleta,
            };
        // The history line carries state, date if any, reasons and missing data, e.g. a proposal
        // without a rule logs DatiMancanti with "Mancano: regola applicabile approvata".
        Annota(p, attore, "valutata", $"{esito.Stato}{(esito.Data is null ? "" : " " + esito.Data.Value.ToString("dd/MM/yyyy"))}: {string.Join(" ", esito.Motivi)}" +
               (esito.DatiMancanti.Count > 0 ? " Mancano: " + string.Join(", ", esito.DatiMancanti) : ""));
    }

    /// <summary>Data di una scadenza gia' confermata di un atto della stessa procedura: serve a calcolare
    /// un rinvio per differimento (la seconda proroga parte dalla scadenza prorogata dalla prima).</summary>
    private Func<string, DateOnly?> ScadenzaConfermata(string chiave) => regolaId =>
        archivio.Proposte.FirstOrDefault(x => x.ChiaveArchivio == chiave && x.RegolaId == regolaId
                                              && x.Istruttoria == StatoIstruttoria.Confermata
                                              && x.Validita == Validita.Corrente)?.Data;

    // ---------------- istruttoria e revisione ----------------
    public void Rivedi(string utente, string propostaId, int revisioneAttesa, Decisione decisione, string motivo = "")
    {
        // Loads with the write check and compares revisions like Modificabile, but without
        // requiring an open proposal, so a confirmed one can still be excluded.
        var p = Trova(utente, propostaId);
        if (p.Revisione != revisioneAttesa)
            throw new ErroreScadenze($"La proposta e' cambiata (revisione {p.Revisione}, vista {revisioneAttesa}): ricaricare e rivedere.");
        if (decisione == Decisione.Escludi)
        {
            // Exclusion needs a non-blank reason and is accepted in any review state.
            if (string.IsNullOrWhiteSpace(motivo)) throw new ErroreScadenze("L'esclusione richiede una motivazione.");
            p.Istruttoria = StatoIstruttoria.Esclusa; p.Revisione++;
            Annota(p, utente, "esclusa", motivo);
            // escludere una proposta puo' risolvere i conflitti delle sorelle
            RisolviConflittiDopoEsclusione(p, utente);
            return;
        }
        // Confirmation needs validity Corrente and state ProntaPerRevisione; a proposal marked for
        // review must go through Ricalcola first.
        if (p.Validita != Validita.Corrente) throw new ErroreScadenze("Proposta da rivedere: ricalcolare prima di confermare.");
        if (p.Istruttoria != StatoIstruttoria.ProntaPerRevisione)
            throw new ErroreScadenze($"Proposta non pronta per la conferma ({p.Istruttoria}).");
        // Confirming does not bump Revisione; the snapshot keeps the current revision, date and
        // the input hash, rule and policy of the reviewed outcome.
        p.Istruttoria = StatoIstruttoria.Confermata;
        p.Conferma = new Conferma { Attore = utente, Quando = Adesso, Revisione = p.Revisione, Data = p.Data,
            ImprontaInput = p.Esito?.ImprontaInput, Regola = p.Esito?.Regola, Politica = p.Esito?.Politica, Nota = motivo };
        Annota(p, utente, "confermata", $"{p.Data:dd/MM/yyyy} {motivo}".Trim());
        // la conferma dopo la pubblicazione richiede un aggiornamento dell'agenda
        if (p.Calendario == StatoCalendario.Pubblicato) p.Calendario = StatoCalendario.AggiornamentoNecessario;
    }
    /// <summary>Esclusa una proposta in conflitto, le sue sorelle con la stessa attivita' perdono il
    /// conflitto e si ricalcolano: non restano bloccate da un conflitto che non esiste piu'.</summary>
    private void RisolviConflittiDopoEsclusione(Proposta esclusa, string utente)
    {
        // Open siblings match by trimmed activity ignoring case; excluded ones stay excluded. A
        // sibling stays in conflict while any other open sibling has a different prescribed date.
        foreach (var p in archivio.Proposte.Where(x => x.ChiaveArchivio == esclusa.ChiaveArchivio
                     && x.Id != esclusa.Id && x.Conflitti.Count > 0 && x.Aperta
                     && x.Attivita.Trim().Equals(esclusa.Attivita.Trim(), StringComparison.OrdinalIgnoreCase)))
        {
            // A sibling stays blocked while any other open proposal of the same file and activity
            // has a different prescribed date. Example: A and B share a date and C differs; once C
            // is no longer open, A and B each find no different date and are released.
            if (archivio.Proposte.Count(x => x.ChiaveArchivio == p.ChiaveArchivio && x.Aperta
                    && x.Id != p.Id && x.Attivita.Trim().Equals(p.Attivita.Trim(), StringComparison.OrdinalIgnoreCase)
                    && x.DataPrescritta != p.DataPrescritta) > 0) continue;
            // Conflicts are cleared before Valuta so the state follows the engine outcome again.
            p.Conflitti.Clear(); p.Revisione++;
            Annota(p, utente, "conflitto risolto", "Esclusa la proposta " + esclusa.Id + ".");
            Valuta(p, utente);
        }
    }
    /// <summary>Correzione manuale della data prescritta, con motivazione obbligatoria e revisione.</summary>
    public void CorreggiManualmente(string utente, string propostaId, int revisioneAttesa,
                                    DateOnly nuovaData, string motivazione)
    {
        // No open-state check: a confirmed proposal can be corrected, and loses its confirmation.
        var p = Trova(utente, propostaId);
        if (p.Revisione != revisioneAttesa) throw new ErroreScadenze("La proposta e' cambiata: ricaricare e rivedere.");
        if (string.IsNullOrWhiteSpace(motivazione)) throw new ErroreScadenze("La correzione manuale richiede una motivazione.");
        // The original value is the computed date, null when there was no outcome.
        p.Correzione = new CorrezioneManuale { ValoreOriginale = p.Esito?.Data, NuovoValore = nuovaData,
            Motivazione = motivazione, Autore = utente, Quando = Adesso };
        // Resets the proposal to ready and current and clears conflicts; it is not re-evaluated,
        // so Esito keeps the earlier computation.
        p.Conflitti.Clear(); p.Istruttoria = StatoIstruttoria.ProntaPerRevisione; p.Validita = Validita.Corrente;
        p.Conferma = null; p.Revisione++;
        if (p.Calendario == StatoCalendario.Pubblicato) p.Calendario = StatoCalendario.AggiornamentoNecessario;
        Annota(p, utente, "correzione manuale", $"{p.Correzione.ValoreOriginale:dd/MM/yyyy} -> {nuovaData:dd/MM/yyyy}: {motivazione}");
    }
    /// <summary>Inserimento manuale di un fatto o di una scadenza non agganciati a un documento, motivati.</summary>
    public Proposta InserisciManuale(string utente, RiferimentoFascicolo rif, string attivita, DateOnly data, string motivazione)
    {
        // The write check comes before the reason check.
        Scrivere(utente, rif.ChiaveArchivio);
        if (string.IsNullOrWhiteSpace(motivazione)) throw new ErroreScadenze("L'inserimento manuale richiede una motivazione.");
        // The id is random, so repeated calls with the same data create separate proposals; type
        // Manuale makes Valuta skip it.
        var p = new Proposta
        {
            Id = "pm-" + Guid.NewGuid().ToString("N")[..16], ChiaveArchivio = rif.ChiaveArchivio, Rg = rif.Rg, Attivita = attivita,
            Tipo = TipoProposta.Manuale, Istruttoria = StatoIstruttoria.ProntaPerRevisione,
            Correzione = new CorrezioneManuale { NuovoValore = data, Motivazione = motivazione, Autore = utente, Quando = Adesso },
        };
        Annota(p, utente, "inserita manualmente", $"{data:dd/MM/yyyy}: {motivazione}");
        archivio.Proposte.Add(p);
        return p;
    }
    /// <summary>Un adempimento svolto resta nel fascicolo: prova o nota, senza cancellare il termine.</summary>
    public void SegnaEseguita(string utente, string propostaId, string provaONota)
    {
        // No revision check, no state check and no revision bump: execution can be recorded on any
        // proposal the user may write.
        var p = Trova(utente, propostaId);
        if (string.IsNullOrWhiteSpace(provaONota)) throw new ErroreScadenze("Indicare la prova o la nota dell'adempimento.");
        p.Esecuzione = StatoEsecuzione.Eseguita; p.EsecuzioneNota = provaONota;
        Annota(p, utente, "eseguita", provaONota);
    }

    // ---------------- calendario ----------------
    /// <summary>Proposte non escluse con data trascorsa e adempimento non svolto. Comando separato
    /// da <see cref="CodaDaConfermare"/>: qui non si istruisce una decisione, si chiede di mettervi mano.</summary>
    public IEnumerable<Proposta> Trascorse(string utente, DateOnly oggi) =>
        archivio.Proposte.Where(p => aut.PuoLeggere(utente, p.ChiaveArchivio) && p.Istruttoria != StatoIstruttoria.Esclusa
                                     && p.Data is { } d && d < oggi && p.Esecuzione
                                               is StatoEsecuzione.DaEseguire or StatoEsecuzione.NonEseguibile);

    /// <summary>Coda delle proposte da confermare o rivedere, per studio: ordinata per scadenza.</summary>
    public List<(Proposta proposta, bool entroInSettimane)> CodaDaConfermare(string utente, DateOnly oggi, int giorni = 10)
    {
        // entro is true for dated proposals due within giorni days of oggi, inclusive, and for
        // undated ones unless they are monitoring. With giorni 10, a date 10 days after oggi is in
        // and 11 days is out. Sorting puts entro first, then by date with undated last.
        return archivio.Proposte.Where(p => p.Aperta && aut.PuoLeggere(utente, p.ChiaveArchivio))
            .Select(p => (p, entro: p.Data is { } d ? d <= oggi.AddDays(giorni) : p.Tipo != TipoProposta.Monitoraggio))
            .OrderByDescending(x => x.entro).ThenBy(x => x.p.Data ?? DateOnly.MaxValue).ToList();
    }

    // ---------------- tutti i termini del fascicolo in un colpo d'occhio ----------------
    /// <summary>Tutte le proposte di un fascicolo, per la vista "Termini del fascicolo".</summary>
    public List<Proposta> DelFascicolo(string utente, RiferimentoFascicolo rif)
    {
        // Reading the file needs only the read right.
        Leggere(utente, rif.ChiaveArchivio);
        return archivio.Proposte.Where(p => p.ChiaveArchivio == rif.ChiaveArchivio).ToList();
    }

    // ---------------- concatenazioni a cascata ----------------
    private void DaRivedere(Proposta p, string attore, string motivo)
    {
        // Already under review: only another history line, with no new revision and no agenda
        // changes.
        if (p.Validita == Validita.DaRivedere) { Annota(p, attore, "da rivedere", motivo); return; }
        p.Validita = Validita.DaRivedere; p.Revisione++;
        if (p.Calendario == StatoCalendario.Pubblicato) p.Calendario = StatoCalendario.AggiornamentoNecessario;
        // Agenda entries of this proposal are flagged as well, so whoever reads the agenda sees
        // the need for review.
        foreach (var v in archivio.Agenda.Where(v => v.PropostaId == p.Id)) v.DaRivedere = true;
        Annota(p, attore, "da rivedere", motivo);
    }
    /// <summary>Invalida tutto cio' che dipende da un evento, a cascata, agenda compresa.
    /// Chi consulta l'agenda deve rivedere la voce prima di agire.</summary>
    public List<Proposta> InvalidaAMonte(string utente, string eventoId, string motivo, DateOnly oggi)
    {
        var e = archivio.Eventi.FirstOrDefault(x => x.Id == eventoId) ?? throw new ErroreScadenze("Evento non trovato.");
        Scrivere(utente, e.ChiaveFascicolo);
        var toccate = new List<Proposta>();
        // Seeds are the proposals that link the event directly.
        var fare = new Queue<Proposta>(archivio.Proposte.Where(p => p.EventiIds.Contains(eventoId)));
        while (fare.Count > 0)
        {
            var p = fare.Dequeue();
            // The visited list stops cycles and repeated visits when dependency paths meet.
            if (toccate.Contains(p)) continue;
            toccate.Add(p);
            // Dependents are proposals listing p in DipendeDa or, when p has a rule, proposals of
            // the same file whose active rule declares a dependency on p's rule.
            foreach (var dip in archivio.Proposte.Where(x => x.DipendeDa.Contains(p.Id) ||
                (p.RegolaId is not null && x.ChiaveArchivio == p.ChiaveArchivio &&
                 catalogo.RegolaAttiva(x.RegolaId ?? "")?.Vincolo.DipendeDaRegola == p.RegolaId)))
                fare.Enqueue(dip);
        }
        // Visited proposals in breadth-first order; those neither confirmed nor open are returned
        // unchanged.
        foreach (var p in toccate)
        {
            // scadenza in agenda gia' arrivata: non si riapre da sola, si segnala.
            if (p.Data is { } d && d < oggi && p.Istruttoria == StatoIstruttoria.Confermata)
            {
                Annota(p, utente, "segnalazione", $"{motivo} Termine gia' trascorso il {d:dd/MM/yyyy}: nessuna riapertura automatica, verificare.");
                continue;
            }
            // A confirmed proposal with a date not yet past, or without one, is marked for review;
            // an open one is bumped and re-evaluated.
            if (p.Istruttoria == StatoIstruttoria.Confermata) DaRivedere(p, utente, motivo);
            else if (p.Aperta) { p.Revisione++; Annota(p, utente, "da rivalutare", motivo); Valuta(p, utente); }
        }
        // The result also includes past-due confirmed proposals that were only annotated.
        return toccate;
    }
    /// <summary>Cambio regola: i fascicoli aperti col vecchio calcolo non si sostituiscono da soli.</summary>
    public List<Proposta> SegnalaCambioRegola(string utente, string regolaId)
    {
        // Flags each non-excluded, already evaluated proposal of the rule that the user may write
        // and whose outcome used a version other than the active one; with no active version, all
        // of them differ.
        var attiva = catalogo.RegolaAttiva(regolaId);
        var toccate = archivio.Proposte.Where(p => p.RegolaId == regolaId && aut.PuoConfermare(utente, p.ChiaveArchivio)
            && p.Esito is not null && p.Esito.Regola != attiva?.Chiave && p.Istruttoria != StatoIstruttoria.Esclusa).ToList();
        // Flagging does not re-evaluate; the message names the old and the active version.
        foreach (var p in toccate) DaRivedere(p, utente, $"Regola aggiornata: calcolo fatto con {p.Esito!.Regola}, ora attiva {attiva?.Chiave ?? "nessuna versione"}.");
        return toccate;
    }
    public void Riattiva(string utente, string propostaId, string motivo)
    {
        var p = Trova(utente, propostaId);
        // Any state other than excluded returns silently, with no history entry.
        if (p.Istruttoria != StatoIstruttoria.Esclusa) return;
        // Back to Estratta and current; Valuta then sets the state, keeping InConflitto if
        // Conflitti were not cleared.
        p.Istruttoria = StatoIstruttoria.Estratta; p.Validita = Validita.Corrente; p.Revisione++;
        Annota(p, utente, "riattivata", motivo);
        Valuta(p, utente);
    }
    /// <summary>Ricalcolo manuale sulla configurazione attiva: audit tecnico, non automatico.</summary>
    public void Ricalcola(string utente, string propostaId)
    {
        var p = Trova(utente, propostaId);
        if (p.Istruttoria == StatoIstruttoria.Esclusa) throw new ErroreScadenze("Proposta esclusa.");
        // The previous outcome and any confirmation are logged before they are discarded.
        Annota(p, utente, "ricalcolo", $"Esito precedente: {p.Esito?.Stato} {p.Data:dd/MM/yyyy} con {p.Esito?.Regola}, impronta {p.Esito?.ImprontaInput}."
               + (p.Conferma is { } c ? $" Confermata da {c.Attore} il {c.Quando:dd/MM/yyyy HH:mm}." : ""));
        p.Conferma = null; p.Validita = Validita.Corrente; // torna in revisione, a nuovo esito
        // Only confirmed proposals are moved back to Estratta; other states are left for Valuta to
        // overwrite.
        if (p.Istruttoria == StatoIstruttoria.Confermata) p.Istruttoria = StatoIstruttoria.Estratta;
        p.Revisione++;
        // Manual proposals are not evaluated; they return straight to ready for review.
        if (p.Tipo == TipoProposta.Manuale) { p.Istruttoria = StatoIstruttoria.ProntaPerRevisione; return; }
        Valuta(p, utente);
    }

    // ---------------- agenda ----------------
    public bool Pubblica(string utente, string propostaId, ICalendarioDestinazione cal)
    {
        var p = Trova(utente, propostaId);
        if (p.Istruttoria != StatoIstruttoria.Confermata || p.Validita != Validita.Corrente)
            throw new ErroreScadenze("Si pubblicano solo proposte confermate e correnti.");
        // An undated proposal cannot be published.
        if (p.Data is not { } data) throw new ErroreScadenze("Proposta senza data: e' un'attivita' da seguire, non un evento di calendario.");
        // The key is assigned once and reused, so later publications address the same entry.
        p.ChiaveCalendario ??= "scad-" + p.Id;
        var voce = Voce(p, data);
        // Any exception from the destination is caught: the error is stored, history written and
        // false returned, while the confirmation stays.
        try { cal.Scrivi(voce); p.Calendario = StatoCalendario.Pubblicato;
            // RevisionePubblicata records which revision the calendar holds.
            p.RevisionePubblicata = p.Revisione; p.ErroreCalendario = null;
            Annota(p, utente, "pubblicata", p.ChiaveCalendario); return true; }
        catch (Exception e) { p.Calendario = StatoCalendario.ErroreSincronizzazione; p.ErroreCalendario = e.Message;
            Annota(p, utente, "errore calendario", e.Message); return false; }
    }
    private VoceAgenda Voce(Proposta p, DateOnly data)
    {
        var rif = RiferimentoFascicolo.DaChiaveArchivio(p.ChiaveArchivio, p.Rg);
        // The rule comes from the outcome key split at '@' into name and version: a key like "X@3"
        // loads version 3 of X. A key without exactly one '@' or with a non-numeric version gives
        // no rule and no legal sources.
        var regola = p.Esito?.Regola is { Length: > 0 } k && k.Split('@') is { Length: 2 } d
            && int.TryParse(d[1], out var v) ? catalogo.Regola(d[0], v) : null;
        // The first linked hearing supplies the hearing date and time shown.
        var ev = p.EventiIds.Select(id => archivio.Eventi.FirstOrDefault(e => e.Id == id))
                            .FirstOrDefault(e => e?.Tipo == TipoEvento.Udienza);
        var legge = regola is null ? "" : string.Join("; ", regola.Fonti.Select(f => f.Riferimento));
        var motivi = new List<string> { $"{p.Attivita}: ultimo giorno utile {data:dd/MM/yyyy}" + (ev?.Data is { } de ? $" (udienza del {de:dd/MM/yyyy})." : ".") };
        // Manual dates cite author and reason; computed ones cite rule, sources and policy,
        // followed by the engine's steps.
        motivi.Add(p.DaCorrezioneManuale ? "Data inserita/corretta manualmente da " + p.Correzione?.Autore + ": " + p.Correzione?.Motivazione
            : "Calcolata con la regola " + p.Esito?.Regola + (legge != "" ? $" ({legge})" : "") + ", politica " + p.Esito?.Politica + ".");
        if (!p.DaCorrezioneManuale) motivi.AddRange(p.Esito?.Passi ?? new());
        // ConfermataIl falls back to the current time when there is no confirmation.
        motivi.Add($"Confermata da {p.Conferma?.Attore} il {p.Conferma?.Quando:dd/MM/yyyy HH:mm}. Verificare sempre il termine.");
        return new VoceAgenda { Chiave = p.ChiaveCalendario, PropostaId = p.Id, ChiaveArchivio = p.ChiaveArchivio,
            Sistema = rif.Sistema, ChiaveFascicolo = rif.Chiave,
            Data = data, Attivita = p.Attivita,
            NomeBreve = regola?.NomeAgenda is { Length: > 0 } nb ? nb : p.Attivita.ToUpperInvariant(),
            Codice = regola?.Codice ?? "", RegolaId = regola?.Id,
            Udienza = ev?.Data, OraUdienza = ev?.Ora, Obbligato = p.Obbligato,
            Descrizione = string.Join("\n", motivi), Manuale = p.DaCorrezioneManuale, Revisione = p.Revisione,
            ConfermataDa = p.Conferma?.Attore ?? "", ConfermataIl = p.Conferma?.Quando ?? Adesso };
    }
    /// <summary>Conferma e inserisce nell'agenda in un solo gesto dello studio.</summary>
    public bool ConfermaEInserisci(string utente, string propostaId, int revisioneAttesa, ICalendarioDestinazione cal, string nota = "")
    { Rivedi(utente, propostaId, revisioneAttesa, Decisione.Conferma, nota); return Pubblica(utente, propostaId, cal); }
    /// <summary>Togliere dall'agenda e' un atto dello studio, sempre con motivo.</summary>
    public void TogliDallAgenda(string utente, string propostaId, ICalendarioDestinazione cal, string motivo)
    {
        var p = Trova(utente, propostaId);
        if (string.IsNullOrWhiteSpace(motivo)) throw new ErroreScadenze("Indicare il motivo.");
        // The destination is asked to delete only when a key was assigned; the key is kept, so a
        // later Pubblica reuses it.
        if (p.ChiaveCalendario is not null) cal.Elimina(p.ChiaveCalendario);
        // No revision or state check; only the publication state is reset.
        p.Calendario = StatoCalendario.NonPubblicato; p.RevisionePubblicata = null;
        Annota(p, utente, "tolta dall'agenda", motivo);
    }
    /// <summary>
    /// Agenda entries the user may read, by ascending date.
    /// </summary>
    public List<VoceAgenda> VociAgenda(string utente) => archivio.Agenda
        .Where(v => aut.PuoLeggere(utente, v.ChiaveArchivio)).OrderBy(v => v.Data).ToList();

    // ---------------- udienze dal registro ----------------
    /// <summary>Allinea le udienze del fascicolo con quelle lette dal registro: per ogni udienza futura
    /// senza esito acquisisce il documento, registra l'evento come verificato e propone i termini
    /// automatici. Un'udienza verificata dal registro che non vi compare piu' viene contestata e
    /// cio' che ne dipendeva invalidato: non si lascia una scadenza calcolata su un dato superato.</summary>
    public List<Proposta> AggiornaDaUdienze(string utente, RiferimentoFascicolo rif,
        IEnumerable<UdienzaRegistro> udienze, string provenienza, DateOnly oggi)
    {
        Scrivere(utente, rif.ChiaveArchivio);
        // Only active hearing rules of the file's jurisdiction flagged AutomaticaDaUdienza
        // generate proposals.
        var regole = catalogo.Attive(rif.Giurisdizione, TipoEvento.Udienza).Where(r => r.AutomaticaDaUdienza).ToList();
        var nuove = new List<Proposta>();
        var correnti = new HashSet<string>();           // udienze presenti nel registro
        // Past hearings and those with an outcome are skipped and stay out of correnti, so a
        // registry-verified hearing dated today or later that now shows an outcome is contested
        // below.
        foreach (var u in udienze.Where(u => u.Data >= oggi && string.IsNullOrWhiteSpace(u.Esito)))
        {
            // The bytes are the file key plus the registry text, so the same line read again maps
            // to the same document and adds no text version.
            var doc = AcquisisciDocumento(utente, rif, "registro: " + u.Testo,
                System.Text.Encoding.UTF8.GetBytes(rif.ChiaveArchivio + "|" + u.Testo), provenienza, u.Testo,
                EsitoLettura.Completa, false, "lettura del registro").documento;
            // AggiungiEvento merges by logical identity, so a re-read hearing returns the stored
            // event; a zone is set whenever a time is given, as that method requires.
            var (ev, _) = AggiungiEvento(utente, rif, new EventoProcessuale
            {
                Tipo = TipoEvento.Udienza, Soggetto = "tutte le parti", Data = u.Data, Ora = u.Ora,
                Fuso = u.Ora is null ? null : "Europe/Rome",
                Precisione = u.Ora is null ? PrecisioneData.Giorno : PrecisioneData.OraNoteFuso,
                OperazioneId = "registro",
                Evidenze = new() { Evidenza.Trova(doc, u.Testo, "lettura del registro") } });
            correnti.Add(ev.Id);
            if (u.Tipo.Length > 0) ev.Attributi["tipo_udienza"] = u.Tipo;
            // Only an event still awaiting verification gets the registry mark; one already
            // verified, by a user or by the registry, or contested keeps its state.
            if (ev.Verifica == StatoVerificaEvento.DaVerificare)
            { ev.Verifica = StatoVerificaEvento.Verificato; ev.VerificatoDa = VerificaRegistro + " (" + provenienza + ")"; ev.VerificatoIl = Adesso; }
            foreach (var r in regole)
            {
                // Identity per file, rule and event: a second sync finds the same proposal and
                // adds it to the result without re-evaluating it.
                var id = "pu-" + Json.Sha256($"{rif.ChiaveArchivio}|{r.Id}|{ev.Id}")[..16];
                var p = archivio.Proposte.FirstOrDefault(x => x.Id == id);
                if (p is null)
                {
                    p = new Proposta { Id = id, ChiaveArchivio = rif.ChiaveArchivio, Rg = rif.Rg, Attivita = r.Titolo,
                        Tipo = r.Obbligato == SoggettoObbligato.Parte ? TipoProposta.PreclusioneProbabile : TipoProposta.TerminePossibile,
                        RegolaId = r.Id, Obbligato = r.Obbligato,
                        EventiIds = new() { ev.Id }, Evidenze = ev.Evidenze.ToList() };
                    Annota(p, utente, "proposta dall'udienza", $"{u.Data:dd/MM/yyyy}: {u.Testo}");
                    archivio.Proposte.Add(p);
                    Valuta(p, utente);
                    // regola non applicabile a questa udienza: la proposta si esclude da se',
                    // altrimenti resterebbe aperta senza un calcolo.
                    if (p.Esito?.Stato == StatoCalcolo.Bloccato &&
                        p.Esito.Motivi.FirstOrDefault() is { } motivo &&
                        (motivo.StartsWith("Condizione esclusa") || motivo.StartsWith("Regola non applicabile")))
                    {
                        // A blocked outcome whose first reason starts with either prefix excludes
                        // the new proposal at once.
                        p.Istruttoria = StatoIstruttoria.Esclusa;
                        Annota(p, utente, "esclusa", "Non applicabile a questa udienza: " + motivo);
                    }
                }
                // The result holds new and pre-existing proposals for the hearings currently
                // listed.
                nuove.Add(p);
            }
        }
        // udienza futura verificata dal registro e non piu' presente: rinvio o cancellazione da verificare.
        foreach (var ev in archivio.Eventi.Where(e => e.ChiaveFascicolo == rif.ChiaveArchivio
                            && e.Tipo == TipoEvento.Udienza && e.Verifica == StatoVerificaEvento.Verificato
                            && (e.VerificatoDa ?? "").StartsWith(VerificaRegistro) && e.Data >= oggi
                            && !correnti.Contains(e.Id)).ToList())
        {
            // Marked contested first; InvalidaAMonte then repeats the write check and cascades to
            // every dependent proposal.
            ev.Verifica = StatoVerificaEvento.Contestato;
            InvalidaAMonte(utente, ev.Id, $"L'udienza del {ev.Data:dd/MM/yyyy} non e' piu' nel registro ({provenienza}): rinvio o cancellazione da verificare.", oggi);
        }
        return nuove;
    }
    /// <summary>Inserimento manuale di un evento accertato dal difensore e del termine che ne discende:
    /// va nel fascicolo come ogni altra prova — documento, evento verificato, proposta — cosi'
    /// l'agenda lo vede.</summary>
    public Proposta NuovoTermine(string utente, RiferimentoFascicolo rif, string regolaId,
                                 DateOnly dataEvento, string soggetto, string nota = "")
    {
        Scrivere(utente, rif.ChiaveArchivio);
        // The rule must be active and of the file's own jurisdiction.
        var regola = catalogo.RegolaAttiva(regolaId) ?? throw new ErroreScadenze("Regola " + regolaId + " non attiva.");
        if (regola.Giurisdizione != rif.Giurisdizione) throw new ErroreScadenze("Regola di un'altra giurisdizione.");
        if (string.IsNullOrWhiteSpace(soggetto)) throw new ErroreScadenze("Indicare il soggetto per cui l'evento rileva.");
        // The event type comes from the rule's trigger; a rule without one yields Altro.
        var tipo = regola.Innesco.TipoEvento ?? TipoEvento.Altro;
        // As with declared durations, the text carries author and minute, so each declaration
        // becomes its own document; the citation below is its first sentence.
        var testo = $"{tipo} del {dataEvento:dd/MM/yyyy} per {soggetto.Trim()}." +
                    (nota.Trim().Length > 0 ? " " + nota.Trim() : "") +
                    $" (dichiarazione inserita da {utente} il {Adesso:dd/MM/yyyy HH:mm})";
        var doc = AcquisisciDocumento(utente, rif, "dichiarazione",
            System.Text.Encoding.UTF8.GetBytes(testo), "inserimento manuale", testo,
            EsitoLettura.Completa, false, "inserimento manuale").documento;
        var citazione = $"{tipo} del {dataEvento:dd/MM/yyyy} per {soggetto.Trim()}.";
        var ev = AggiungiEvento(utente, rif, new EventoProcessuale
        {
            Tipo = tipo, Soggetto = soggetto.Trim(), Data = dataEvento, Precisione = PrecisioneData.Giorno,
            Evidenze = new() { Evidenza.Trova(doc, citazione, "inserimento manuale") },
        }).evento;
        // An event merged into one already verified is left as is; otherwise VerificaEvento
        // verifies it and re-evaluates its open proposals.
        if (ev.Verifica != StatoVerificaEvento.Verificato) VerificaEvento(utente, ev.Id);
        // The id ties file, rule and event, so asking again for the same term returns the stored
        // proposal, whatever its state.
        var id = "pn-" + Json.Sha256($"{rif.ChiaveArchivio}|{regola.Id}|{ev.Id}")[..16];
        var esistente = archivio.Proposte.FirstOrDefault(x => x.Id == id);
        if (esistente is not null) return esistente;   // lo stesso termine non si duplica
        var p = new Proposta
        {
            Id = id, ChiaveArchivio = rif.ChiaveArchivio, Rg = rif.Rg, Attivita = regola.Titolo,
            Tipo = regola.Obbligato == SoggettoObbligato.Parte ? TipoProposta.PreclusioneProbabile : TipoProposta.TerminePossibile,
            RegolaId = regola.Id, Obbligato = regola.Obbligato,
            EventiIds = new() { ev.Id }, Evidenze = ev.Evidenze.ToList(),
        };
        Annota(p, utente, "nuovo termine", testo);
        archivio.Proposte.Add(p);
        // Evaluated once, after it has been added to the archive.
        Valuta(p, utente);
        return p;
    }
}
