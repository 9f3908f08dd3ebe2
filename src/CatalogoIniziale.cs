/*
 * Builds, in memory, the starting catalogue for tax-court deadlines: eleven rules, one holiday
 * calendar and one computation policy, with each rule carrying its normative sources and open
 * questions. Tributario assembles the Catalogo by calling Calendario, Politica and two rule
 * factories. Ritroso makes terms counted back in free days from a hearing, and Avanti makes terms
 * counted forward from a notification or a publication. The records are linked by string ids, not
 * object references: every rule's Vincolo names PoliticaId at version 1, and the policy names
 * CalendarioId at version 1. The CasiProva ids on each rule name CasoAtteso entries held in
 * Politica().CasiAttesi, and every public method builds new objects on each call.
 */
namespace BririRa.Scadenze;

/// <summary>
/// Catalogo normativo iniziale: termini tributari di primo e secondo grado del
/// D.Lgs. 546/1992 e ricorso per cassazione, calendario festivo italiano,
/// politica di computo. Testi delle norme: preparazione assistita; fonte
/// consultata Normattiva, testo vigente al 07/11/2026. Regole da verificare.
/// </summary>
public static class CatalogoIniziale
{
    /// <summary>
    /// Id that Politica() stores as its CalendarioId, linking the policy to the holiday calendar
    /// built by Calendario(); the two values must match for the link to hold.
    /// </summary>
    public const string CalendarioId = "IT_FESTIVI";
    /// <summary>
    /// Id that every rule's Vincolo carries as PoliticaId, next to PoliticaVersione 1, linking each
    /// rule to the policy built by Politica().
    /// </summary>
    public const string PoliticaId = "TRIB_COMPUTO";

    /// <summary>
    /// Consultation date that Fonte copies into ConsultataIl, so every source in the catalogue
    /// records the same consultation date.
    /// </summary>
    private static readonly DateOnly Consultazione = new(2026, 11, 7);
    /// <summary>
    /// Consultation note that Fonte copies into ConsultataDa on every source; it is the textual
    /// counterpart of Consultazione.
    /// </summary>
    private const string Preparazione = "preparazione assistita, Normattiva testo vigente al 07/11/2026";
    /// <summary>
    /// Act identifier passed to Nir as its first argument; Nir's output puts it right after the
    /// state prefix of the resolver path.
    /// </summary>
    private const string Dlgs546 = "decreto.legislativo:1992-12-31;546";
    /// <summary>
    /// Second act identifier, used only for the code of civil procedure articles cited by the
    /// long-term and cassation rules.
    /// </summary>
    private const string Cpc = "regio.decreto:1940-10-28;1443";
    /// <summary>
    /// Builds a resolver link by plain concatenation: the act id, then "~art" and the article, then
    /// a fixed vigency suffix. For example, Nir(Dlgs546, "32") ends in "~art32" followed by that
    /// suffix. The article is a string, so numbers such as "32" need no formatting.
    /// </summary>
    private static string Nir(string atto, string art) =>
        "https://www.normattiva.it/uri-res/N2Ls?urn:nir:stato:" + atto + "~art" + art + "!vig=2026-11-07";

    /// <summary>
    /// Shared open questions that both factories copy at the head of each rule's QuestioniAperte
    /// through a spread, so one edit here reaches all eleven rules.
    /// </summary>
    private static readonly string[] QuestioniComuni =
    [
        "Dal 01/01/2027 si applica il Testo unico D.Lgs. 175/2024 (rinvio del D.L. 200/2025, art. 4, c. 3): stesse durate, nuova numerazione; verificare la disciplina transitoria e preparare la nuova versione della regola.",
        "Sospensione feriale (L. 742/1969) nel processo tributario: applicazione pacifica secondo fonti secondarie; non verificata una sentenza con il numero."
    ];

    // ───────────────────────────── catalogo ─────────────────────────────────

    public static Catalogo Tributario()
    {
        // Returns a new Catalogo on each call, with four backward rules from Ritroso followed by
        // seven forward rules from Avanti. The two six-month rules use Unita.Mesi and a
        // publication trigger, and they alone add a registration-date condition; the other forward
        // rules count calendar days from a notification.
        return new Catalogo
        {
            Calendari = [Calendario()],
            Politiche = [Politica()],
            Regole =
            [
                Ritroso("TRIB_DOCUMENTI", "Deposito di documenti", "DOCUMENTI", "documenti", 20, true,
                    Fonte("D.Lgs. 546/1992, art. 32, comma 1",
                        "Le parti possono depositare documenti fino a venti giorni liberi prima della data di trattazione, osservato l'articolo 24, comma 1.",
                        Nir(Dlgs546, "32")),
                    Fonte("D.Lgs. 175/2024 (Testo unico), art. 80, comma 1 - applicabile dal 01/01/2027",
                        "Stesso termine: fino a venti giorni liberi prima della data di trattazione.", null),
                    ["V1", "V2"]),
                Ritroso("TRIB_MEMORIE", "Deposito di memorie illustrative", "MEMORIE", "memorie", 10, true,
                    Fonte("D.Lgs. 546/1992, art. 32, comma 2",
                        "Fino a dieci giorni liberi prima della data di cui al comma 1 ciascuna delle parti puo' depositare memorie illustrative con le copie per le altre parti.",
                        Nir(Dlgs546, "32")),
                    Fonte("D.Lgs. 175/2024 (Testo unico), art. 80, comma 2 - applicabile dal 01/01/2027",
                        "Stesso termine: fino a dieci giorni liberi prima della data di trattazione.", null),
                    ["V3", "T1", "T7"]),
                Ritroso("TRIB_REPLICHE", "Deposito di brevi repliche (camera di consiglio)", "REPLICHE", "repliche", 5, false,
                    Fonte("D.Lgs. 546/1992, art. 32, comma 3",
                        "Nel caso in cui la controversia debba essere trattata in camera di consiglio, sino a cinque giorni liberi prima della data della camera di consiglio, ciascuna delle parti puo' depositare brevi repliche scritte.",
                        Nir(Dlgs546, "32")),
                    Fonte("D.Lgs. 175/2024 (Testo unico), art. 80, comma 3 - applicabile dal 01/01/2027",
                        "Stesso termine: fino a cinque giorni liberi prima della camera di consiglio.", null),
                    ["T6"],
                    [new Condizione
                    {
                        // This condition is appended after the suspension-hearing exclusion that
                        // Ritroso always adds. This rule also passes automatica as false, so it is
                        // not marked for automatic creation from a hearing.
                        Campo = "trattazione",
                        Operatore = Operatore.Uguale,
                        Valori = ["camera di consiglio"],
                        Descrizione = "trattazione in camera di consiglio (nessuna istanza di pubblica udienza)"
                    }]),
                Ritroso("TRIB_ISTANZA_PU", "Istanza di discussione in pubblica udienza", "ISTANZA PUBBLICA UDIENZA", "istanza_pu", 10, false,
                    Fonte("D.Lgs. 546/1992, art. 33, comma 1",
                        "Istanza notificata alle altre parti costituite e depositata in segreteria entro il termine di cui all'art. 32, comma 2 (dieci giorni liberi prima della trattazione).",
                        Nir(Dlgs546, "33")),
                    Fonte("D.Lgs. 175/2024 (Testo unico), art. 81, comma 1 - applicabile dal 01/01/2027",
                        "Entro il termine di cui all'articolo 80, comma 2.", null),
                    ["V3"]),
                Avanti("TRIB_CONTRODEDUZIONI", "Costituzione del resistente (controdeduzioni)", "CONTRODEDUZIONI", "controdeduzioni", 60,
                    Unita.GiorniCalendario, TipoEvento.Notificazione, new DateOnly(2016, 1, 1),
                    Fonte("D.Lgs. 546/1992, art. 23, comma 1",
                        "La parte resistente si costituisce in giudizio entro sessanta giorni dal giorno in cui il ricorso e' stato notificato, consegnato o ricevuto a mezzo del servizio postale.",
                        Nir(Dlgs546, "23")),
                    Fonte("D.Lgs. 175/2024 (Testo unico), art. 69, comma 1 - applicabile dal 01/01/2027",
                        "Testo identico.", null),
                    "Evento iniziale: notifica (consegna o ricezione postale) del ricorso alla parte resistente."),
                Avanti("TRIB_APPELLO", "Appello - termine breve", "APPELLO", "appello", 60,
                    Unita.GiorniCalendario, TipoEvento.Notificazione, new DateOnly(2022, 9, 16),
                    Fonte("D.Lgs. 546/1992, art. 51, comma 1",
                        "Il termine per impugnare la sentenza della corte di giustizia tributaria e' di sessanta giorni, decorrente dalla sua notificazione ad istanza di parte, salvo quanto disposto dall'art. 38, comma 3.",
                        Nir(Dlgs546, "51")),
                    Fonte("D.Lgs. 175/2024 (Testo unico), art. 105, comma 1 - applicabile dal 01/01/2027",
                        "Stesso termine (testo letto da fonte secondaria).", null),
                    "Evento iniziale: notificazione della sentenza ad istanza di parte. Per la revocazione (art. 395 nn. 1, 2, 3 e 6 c.p.c.) la decorrenza e' diversa: regola non applicabile."),
                Avanti("TRIB_APPELLO_LUNGO", "Appello - termine lungo (sentenza non notificata)", "APPELLO (TERMINE LUNGO)", "appello_lungo", 6,
                    Unita.Mesi, TipoEvento.Pubblicazione, new DateOnly(2010, 5, 26),
                    Fonte("D.Lgs. 546/1992, art. 38, comma 3",
                        "Se nessuna delle parti provvede alla notificazione della sentenza, si applica l'articolo 327, primo comma, del codice di procedura civile.",
                        Nir(Dlgs546, "38")),
                    Fonte("C.p.c., art. 327, comma 1",
                        "Indipendentemente dalla notificazione, l'appello, il ricorso per cassazione e la revocazione ... non possono proporsi dopo decorsi sei mesi dalla pubblicazione della sentenza.",
                        Nir(Cpc, "327")),
                    "Termine di sei mesi per i giudizi instaurati dal 04/07/2009 (L. 69/2009); per i precedenti il termine era di un anno: regime transitorio non verificato, per questo la regola chiede la data di iscrizione. Non si applica alla parte non costituita nei casi dell'art. 38, comma 3, secondo periodo.",
                    [new Condizione
                    {
                        // The start date is an ISO yyyy-MM-dd string inside Valori, compared
                        // through Operatore.DataDal against the field data_iscrizione. The note
                        // passed just before explains that the six-month term depends on when the
                        // case was registered.
                        Campo = "data_iscrizione",
                        Operatore = Operatore.DataDal,
                        Valori = ["2009-07-04"],
                        Descrizione = "giudizio instaurato dal 04/07/2009"
                    }]),
                Avanti("TRIB_COSTITUZIONE_APPELLANTE", "Deposito dell'appello (costituzione dell'appellante)", "DEPOSITO APPELLO", "deposito_appello", 30,
                    Unita.GiorniCalendario, TipoEvento.Notificazione, new DateOnly(2022, 9, 16),
                    Fonte("D.Lgs. 546/1992, art. 53, comma 2",
                        "Il ricorso in appello ... deve essere depositato a norma dell'art. 22, commi 1, 2 e 3 (entro trenta giorni dalla proposizione, a pena d'inammissibilita').",
                        Nir(Dlgs546, "53")),
                    Fonte("D.Lgs. 546/1992, art. 22, comma 1",
                        "Il ricorrente, entro trenta giorni dalla proposizione del ricorso, a pena d'inammissibilita' deposita, nella segreteria della corte di giustizia tributaria ...",
                        Nir(Dlgs546, "22")),
                    "Evento iniziale: proposizione dell'appello, intesa come sua notificazione (interpretazione corrente, non letta nel testo). Per notifiche a piu' parti verificare quale notifica fa decorrere il termine."),
                Avanti("TRIB_CONTRODEDUZIONI_APPELLO", "Controdeduzioni dell'appellato ed eventuale appello incidentale", "CONTRODEDUZIONI APPELLO", "controdeduzioni_appello", 60,
                    Unita.GiorniCalendario, TipoEvento.Notificazione, new DateOnly(1993, 1, 15),
                    Fonte("D.Lgs. 546/1992, art. 54, commi 1 e 2",
                        "Le parti diverse dall'appellante debbono costituirsi nei modi e termini di cui all'art. 23 depositando apposito atto di controdeduzioni; nello stesso atto puo' essere proposto, a pena d'inammissibilita', appello incidentale.",
                        Nir(Dlgs546, "54")),
                    Fonte("D.Lgs. 546/1992, art. 23, comma 1",
                        "... entro sessanta giorni dal giorno in cui il ricorso e' stato notificato ...",
                        Nir(Dlgs546, "23")),
                    "Evento iniziale: notifica dell'appello all'appellato."),
                Avanti("TRIB_CASSAZIONE", "Ricorso per cassazione - termine breve", "RICORSO CASSAZIONE", "cassazione", 60,
                    Unita.GiorniCalendario, TipoEvento.Notificazione, new DateOnly(2022, 9, 16),
                    Fonte("D.Lgs. 546/1992, art. 62, commi 1 e 2",
                        "Avverso la sentenza della corte di giustizia tributaria di secondo grado puo' essere proposto ricorso per cassazione; si applicano le norme del codice di procedura civile in quanto compatibili.",
                        Nir(Dlgs546, "62")),
                    Fonte("C.p.c., art. 325, comma 2",
                        "Il termine per proporre il ricorso per cassazione e' di giorni sessanta.",
                        Nir(Cpc, "325")),
                    "Evento iniziale: notificazione della sentenza di secondo grado."),
                Avanti("TRIB_CASSAZIONE_LUNGO", "Ricorso per cassazione - termine lungo (sentenza non notificata)", "RICORSO CASSAZIONE (TERMINE LUNGO)", "cassazione_lungo", 6,
                    Unita.Mesi, TipoEvento.Pubblicazione, new DateOnly(2010, 5, 26),
                    Fonte("D.Lgs. 546/1992, art. 62, comma 2",
                        "Al ricorso ... si applicano le norme del codice di procedura civile in quanto compatibili.",
                        Nir(Dlgs546, "62")),
                    Fonte("C.p.c., art. 327, comma 1",
                        "... non possono proporsi dopo decorsi sei mesi dalla pubblicazione della sentenza.",
                        Nir(Cpc, "327")),
                    "Come per l'appello lungo: sei mesi per i giudizi instaurati dal 04/07/2009.",
                    [new Condizione
                    {
                        // Same registration-date condition as the appeal long term; the two
                        // literals are written separately, so a change to the start date must be
                        // made in both places.
                        Campo = "data_iscrizione",
                        Operatore = Operatore.DataDal,
                        Valori = ["2009-07-04"],
                        Descrizione = "giudizio instaurato dal 04/07/2009"
                    }])
            ]
        };
    }

    // ───────────────────────────── elementi ─────────────────────────────────

    private static FonteRegola Fonte(string rif, string testo, string? url) => new()
    {
        Tipo = TipoFonte.Normativa,
        Riferimento = rif,
        Testo = testo,
        Url = url,
        ConsultataIl = Consultazione,
        ConsultataDa = Preparazione
    };

    /// <summary>
    /// Builds a term counted back from a hearing (TipoEvento.Udienza): Direzione.Indietro,
    /// GiorniLiberi true and a quantity in days, with Unita left at its default. The regime starts
    /// on one fixed date shared by the four backward rules. Conditions always begin with the
    /// suspension-hearing exclusion, and a null condizioni adds nothing because of the ?? []
    /// fallback. For example, TRIB_DOCUMENTI asks for 20 free days before the hearing and is tested
    /// by cases V1 and V2.
    /// </summary>
    private static Regola Ritroso(string id, string titolo, string nome, string codice, int giorni,
        bool automatica, FonteRegola f1, FonteRegola f2, string[] casi, Condizione[]? condizioni = null)
    {
        var regola = new Regola
        {
            Id = id,
            Titolo = titolo,
            NomeAgenda = nome,
            Codice = codice,
            Giurisdizione = Giurisdizione.Tributaria,
            AutomaticaDaUdienza = automatica,
            Stato = StatoEditoriale.DaVerificare,
            Fonti = [f1, f2],
            Condizioni =
            [
                new Condizione
                {
                    // Excludes events whose tipo_udienza equals SOSPENSIVA, so hearings held only
                    // on a suspension request produce no backward deposit terms.
                    Campo = "evento.tipo_udienza",
                    Operatore = Operatore.Diverso,
                    Valori = ["SOSPENSIVA"],
                    Descrizione = "udienza di trattazione (non solo istanza di sospensione)"
                },
                .. condizioni ?? []
            ],
            Regime = new RegimeTemporale
            {
                CampoData = "evento.data",
                Dal = new DateOnly(1993, 1, 15),
                Nota = "Termini invariati dal testo originario dell'art. 32 (in vigore dal 15/01/1993) e riprodotti nell'art. 80 del Testo unico."
            },
            Innesco = new Innesco { TipoEvento = TipoEvento.Udienza },
            Vincolo = new Vincolo
            {
                Tipo = TipoVincolo.TermineRelativo,
                Quantita = giorni,
                Direzione = Direzione.Indietro,
                GiorniLiberi = true,
                PoliticaId = PoliticaId,
                PoliticaVersione = 1,
                Sospensione = ApplicabilitaSospensione.Applicabile
            },
            CasiProva = [.. casi]
        };
        // Order matters for readers: the common questions come first, then the two points specific
        // to backward terms, which are the excluded suspension hearings and the anticipation of a
        // last day falling on Saturday or a holiday.
        regola.QuestioniAperte =
        [
            .. QuestioniComuni,
            "Udienze per la sola istanza di sospensione (art. 47): escluse, come nell'impostazione predefinita di View.",
            "Ultimo giorno in sabato o festivo: anticipato al giorno lavorativo precedente (Cass. ord. 6588/2024 e Cass. 19041/2003, lette solo in sintesi)."
        ];
        return regola;
    }

    /// <summary>
    /// Builds a forward term: quantity, unit, trigger event type and the start date of the rule's
    /// regime all come from the arguments. Direzione, GiorniLiberi and AutomaticaDaUdienza are not
    /// set, so they keep their defaults. Test cases are chosen by unit: Mesi gets T4 and T5, and
    /// any other unit gets T2 and T3. The regime note renders vigenzaDal as dd/MM/yyyy.
    /// </summary>
    private static Regola Avanti(string id, string titolo, string nome, string codice,
        int quantita, Unita unita, TipoEvento evento, DateOnly vigenzaDal,
        FonteRegola f1, FonteRegola f2, string questione, Condizione[]? condizioni = null)
    {
        var regola = new Regola
        {
            Id = id,
            Titolo = titolo,
            NomeAgenda = nome,
            Codice = codice,
            Giurisdizione = Giurisdizione.Tributaria,
            Stato = StatoEditoriale.DaVerificare,
            Fonti = [f1, f2],
            Condizioni = [.. condizioni ?? []],
            Regime = new RegimeTemporale
            {
                CampoData = "evento.data",
                Dal = vigenzaDal,
                Nota = $"Testo vigente dal {vigenzaDal:dd/MM/yyyy}; eventi precedenti da verificare a parte."
            },
            Innesco = new Innesco { TipoEvento = evento },
            Vincolo = new Vincolo
            {
                Tipo = TipoVincolo.TermineRelativo,
                Quantita = quantita,
                Unita = unita,
                PoliticaId = PoliticaId,
                PoliticaVersione = 1,
                Sospensione = ApplicabilitaSospensione.Applicabile
            },
            CasiProva = unita == Unita.Mesi ? ["T4", "T5"] : ["T2", "T3"]
        };
        // Each forward rule gets the common questions plus exactly one rule-specific question,
        // taken from the questione argument.
        regola.QuestioniAperte = [.. QuestioniComuni, questione];
        return regola;
    }

    /// <summary>
    /// Holiday calendar covering the years ValidoDalAnno through ValidoAlAnno. The eleven fixed
    /// feasts are MM-dd strings, while Sundays and Easter Monday are switched on by flags because
    /// their dates are not in the fixed list; Easter Monday moves each year. Local patron saints
    /// are left out, as Note records.
    /// </summary>
    public static CalendarioFestivo Calendario() => new()
    {
        Id = CalendarioId,
        Titolo = "Festivita' nazionali dal 2026",
        ValidoDalAnno = 2026,
        ValidoAlAnno = 2035,
        DomenicaFestiva = true,
        LunediDellAngelo = true,
        FesteFisse = ["01-01", "01-06", "04-25", "05-01", "06-02", "08-15", "10-04", "11-01", "12-08", "12-25", "12-26"],
        Note = "4 ottobre: festa nazionale di San Francesco d'Assisi, L. 8 ottobre 2025, n. 151 (in vigore dal 01/01/2026). Santi patroni locali non inclusi: valutare se la festa del patrono rileva per l'ufficio giudiziario interessato."
    };

    /// <summary>
    /// Computation policy: the start day is excluded, and a last day falling on a holiday or a
    /// Saturday is extended forward, or anticipated for backward terms. August 1 to 31 is
    /// suspended, given as MM-dd strings. Month terms land on the same day of the month, or on the
    /// last day of the month when that day is missing, plus the suspended days in the period. In
    /// case T2, 60 days from June 15 count 15 days in June and 31 in July, which makes 46; August
    /// is skipped, and 14 more days reach September 14. In case V2, 14 free days in September plus
    /// 6 in July, from the 31st back to the 26th, make 20. The deposit day is then the 25th, a
    /// Saturday, anticipated to the 24th.
    /// </summary>
    public static PoliticaComputo Politica() => new()
    {
        Id = PoliticaId,
        Titolo = "Computo dei termini nel processo tributario",
        EscludeGiornoIniziale = true,
        ProrogaFestivo = true,
        ProrogaSabato = true,
        SospensioneDal = "08-01",
        SospensioneAl = "08-31",
        Mesi = PoliticaMesi.StessoGiornoOUltimoDelMese,
        MesiAggiungonoSospensione = true,
        ARitroso = true,
        FestivoARitroso = FestivoARitroso.Anticipa,
        SabatoARitroso = true,
        CalendarioId = CalendarioId,
        CalendarioVersione = 1,
        Note = "Art. 155 c.p.c. (commi 1, 4 e 5) applicato tramite art. 1, c. 2, D.Lgs. 546/1992; sospensione feriale L. 742/1969 (1-31 agosto); termini a ritroso anticipati se cadono in sabato o festivo (Cass. ord. 6588/2024, lette in sintesi), come il calcolo gia' in uso in View; termini a mesi: stesso giorno del mese di arrivo (ultimo del mese se manca) piu' i giorni di sospensione caduti nel periodo (prassi, da verificare).",
        CasiAttesi =
        [
            new CasoAtteso { Id = "V1", Evento = new DateOnly(2026, 7, 10), Quantita = 20, Direzione = Direzione.Indietro, GiorniLiberi = true, Sospensione = true, Atteso = new DateOnly(2026, 6, 19) },
            new CasoAtteso { Id = "V2", Evento = new DateOnly(2026, 9, 15), Quantita = 20, Direzione = Direzione.Indietro, GiorniLiberi = true, Sospensione = true, Atteso = new DateOnly(2026, 7, 24), Nota = "agosto non computato" },
            new CasoAtteso { Id = "V3", Evento = new DateOnly(2026, 5, 12), Quantita = 10, Direzione = Direzione.Indietro, GiorniLiberi = true, Sospensione = true, Atteso = new DateOnly(2026, 4, 30) },
            new CasoAtteso { Id = "T1", Evento = new DateOnly(2027, 10, 15), Quantita = 10, Direzione = Direzione.Indietro, GiorniLiberi = true, Sospensione = true, Atteso = new DateOnly(2027, 10, 1), Nota = "04/10/2027 festivo (lunedi'): anticipo al venerdi'" },
            new CasoAtteso { Id = "T2", Evento = new DateOnly(2026, 6, 15), Quantita = 60, Sospensione = true, Atteso = new DateOnly(2026, 9, 14), Nota = "agosto non computato" },
            new CasoAtteso { Id = "T3", Evento = new DateOnly(2027, 9, 4), Quantita = 30, Sospensione = true, Atteso = new DateOnly(2027, 10, 5), Nota = "04/10 festivo: proroga" },
            new CasoAtteso { Id = "T4", Evento = new DateOnly(2026, 3, 10), Quantita = 6, Unita = Unita.Mesi, Sospensione = true, Atteso = new DateOnly(2026, 10, 12), Nota = "10/09 + 31 giorni = 11/10 domenica" },
            new CasoAtteso { Id = "T5", Evento = new DateOnly(2026, 11, 20), Quantita = 6, Unita = Unita.Mesi, Sospensione = true, Atteso = new DateOnly(2027, 5, 20) },
            new CasoAtteso { Id = "T6", Evento = new DateOnly(2026, 12, 30), Quantita = 5, Direzione = Direzione.Indietro, GiorniLiberi = true, Sospensione = true, Atteso = new DateOnly(2026, 12, 24) },
            new CasoAtteso { Id = "T7", Evento = new DateOnly(2027, 4, 8), Quantita = 10, Direzione = Direzione.Indietro, GiorniLiberi = true, Sospensione = true, Atteso = new DateOnly(2027, 3, 26), Nota = "Pasqua 28/03/2027" }
        ]
    };
}
