/*
 * Builds the catalogue of civil-procedure deadline rules and answers lookups about those rules by
 * id. Civile makes one call per rule to Ritroso, Avanti or Assegnato. Each of these goes through
 * Base for the shared fields, Regime for the time regime and F for every legal source, then sets
 * its own trigger, constraint and test-case ids. Every constraint refers by PoliticaId to the
 * single computing policy from Politica, and that policy names the calendar that Civile also puts
 * in the catalogue. RitoDi and RitoFascicolo map a rule id, or a case file's register and rite
 * text, onto the same six rite names. SerieDi and ChiaviDi only read the static Serie and Chiavi
 * tables.
 */
namespace BririRa.Scadenze;

/// <summary>
/// Catalogo del computo dei termini nel processo civile: ritroso, in avanti e a termine assegnato (Scadenze
/// CPC, pacchetto del 25/10/2026).
/// </summary>
public static class CatalogoCivile
{
    /// <summary>
    /// Id shared by the policy and every rule. Politica sets it as its own Id, and Ritroso, Avanti
    /// and Assegnato each copy it into Vincolo.PoliticaId together with PoliticaVersione 1. A
    /// constraint is linked to its computing rules only through this text. Both sides read this one
    /// constant, so a rename keeps them in step. The version number 1, however, is repeated by hand
    /// in all three builders and must be changed in each of them.
    /// </summary>
    public const string PoliticaId = "CIV_COMPUTO";

    /// <summary>
    /// Name of the case-file fact that decides whether the August suspension applies. The three
    /// builders write it into Vincolo.CampoSospensione only when the rule's suspension is
    /// SecondoFatto; for Esclusa they leave it null, so such a rule never consults the fact. The
    /// first entry of QuestioniComuni quotes the same name as literal text. Renaming this constant
    /// would leave that note naming the old fact.
    /// </summary>
    public const string CampoSospensione = "sospensione_feriale";

    /// <summary>
    /// Text that F writes as ConsultataDa on every source it builds, next to the ConsultataIl date.
    /// It is prose, and nothing in this class parses it, so nothing checks the dates inside it
    /// against Consultazione or against each other.
    /// </summary>
    private const string Preparazione =
        "repertorio Scadenze CPC (pacchetto del 25/10/2026), testo Normattiva consultato il 22/10/2026";

    /// <summary>
    /// Act identifiers of the form type:date;number, which Nir inserts between "urn:nir:stato:" and
    /// "~art" to build each source's address. Cpc is F's default act, so a source that passes only
    /// a reference, a text and an article points at this act. A source whose article belongs to
    /// another act must pass that act explicitly, as the ones using DispAtt, CodCiv and the
    /// constants below do. F builds a Url only when an article is given, and the calls in this
    /// class pass one.
    /// </summary>
    private const string Cpc = "regio.decreto:1940-10-28;1443";
    /// <summary>
    /// Used by the sources of CIV_NOTE_PERIZIA (article 173bis) and CIV_INTIMAZIONE_TESTIMONI
    /// (article 103). Their article strings refer to this act rather than to Cpc. Leaving out the
    /// act argument in those two F calls would make the address point at the same article number in
    /// the default act.
    /// </summary>
    private const string DispAtt = "regio.decreto:1941-12-18;1368";
    /// <summary>
    /// Act for the condominium, succession and waiver rules: CIV_IMPUGNAZIONE_DELIBERA (1137),
    /// CIV_INVENTARIO_EREDE and CIV_DELIBERAZIONE_EREDITA (both 485), and CIV_IMPUGNAZIONE_RINUNZIE
    /// (2113). All four are Avanti rules built with ApplicabilitaSospensione.Esclusa, so none of
    /// them names the sospensione_feriale fact.
    /// </summary>
    private const string CodCiv = "regio.decreto:1942-03-16;262";
    /// <summary>
    /// Act behind the three dismissal rules, all citing article 6: CIV_IMPUGNAZIONE_LICENZIAMENTO
    /// (60 days from receipt), CIV_RICORSO_LICENZIAMENTO (180 days from the out-of-court challenge)
    /// and CIV_RICORSO_DOPO_CONCILIAZIONE (60 days from refusal or failed agreement). All three are
    /// Esclusa. Of the three, only the last also cites the exclusions source.
    /// </summary>
    private const string Licenziamenti = "legge:1966-07-15;604";
    /// <summary>
    /// Used only by CIV_TERMINE_GRAZIA (article 55). It is an Assegnato rule with a 90-day maximum,
    /// counted forward from the hearing at which the judge grants the term. It passes false for the
    /// filing-date regime and excludes the suspension.
    /// </summary>
    private const string Locazioni = "legge:1978-07-27;392";
    /// <summary>
    /// Act for CIV_MEDIAZIONE_DURATA (article 6: six months from the filing of the request) and
    /// CIV_MEDIAZIONE_PROPOSTA (article 11: seven calendar days from the communication of the
    /// proposal). Both are Avanti rules with the suspension excluded. The first is counted in
    /// months, so its test case is C3; the second gets C1 and C2.
    /// </summary>
    private const string Mediazione = "decreto.legislativo:2010-03-04;28";
    /// <summary>
    /// Act for the four assisted-negotiation rules: CIV_NEGOZIAZIONE_INVITO (article 3),
    /// CIV_NEGOZIAZIONE_RISPOSTA (article 4), CIV_NEGOZIAZIONE_PM and CIV_NEGOZIAZIONE_STATO_CIVILE
    /// (both article 6). INVITO keeps the default SecondoFatto, so of these four only it receives
    /// the suspension source and points at the sospensione_feriale fact. The other three are
    /// Esclusa.
    /// </summary>
    private const string Negoziazione = "decreto.legge:2014-09-12;132";
    /// <summary>
    /// Used only by CIV_COMPIUTA_GIACENZA (article 8): ten calendar days from the dispatch of the
    /// notice letter, with the suspension excluded. The rule's own note treats the result as the
    /// day service is complete, from which other terms start, rather than as a deadline to meet.
    /// </summary>
    private const string NotificheMezzoPosta = "legge:1982-11-20;890";
    /// <summary>
    /// Used only by CIV_ESECUZIONE_PA (article 14). This is a waiting period of 120 calendar days
    /// from service of the enforceable title. It keeps SecondoFatto, so whether August is skipped
    /// depends on the case-file fact, and RitoDi files it under esecuzione.
    /// </summary>
    private const string EsecuzionePa = "decreto.legge:1996-12-31;669";
    /// <summary>
    /// Act for CIV_PINTO_DOMANDA (article 4, six months), CIV_PINTO_NOTIFICA (article 5, 30 days
    /// from filing of the decree) and CIV_PINTO_OPPOSIZIONE (article 5ter, 30 days from
    /// communication). All three keep SecondoFatto. The six-month rule gets test case C3; the two
    /// 30-day rules get C1 and C2.
    /// </summary>
    private const string Pinto = "legge:2001-03-24;89";
    /// <summary>
    /// Act for the nine rules at the end of the list: the two ordinanza-ingiunzione oppositions
    /// (article 6), the two verbale oppositions (article 7), and the rules citing articles 10, 13,
    /// 18, 29 and 30bis. Only articles 6 and 7 have separate _ESTERO rules, with 60 days instead of
    /// 30. For the other articles the foreign-resident term appears only in the rule's question
    /// text, and no rule computes it.
    /// </summary>
    private const string RitiSpeciali = "decreto.legislativo:2011-09-01;150";

    /// <summary>Indirizzo Normattiva dell'articolo, testo vigente alla data di consultazione.</summary>
    private static string Nir(string atto, string art)
        => $"https://www.normattiva.it/uri-res/N2Ls?urn:nir:stato:{atto}~art{art}!vig=2026-10-22";

    /// <summary>Fonte normativa con riferimento, testo e indirizzo dell'articolo.</summary>
    private static FonteRegola F(string rif, string testo, string atto = Cpc, string? art = null) => new()
    {
        Tipo = TipoFonte.Normativa, Riferimento = rif, Testo = testo,
        Url = art is null ? null : Nir(atto, art),
        ConsultataIl = Consultazione, ConsultataDa = Preparazione
    };

    /// <summary>Serie di termini derivati dagli stessi giorni e calcolati di seguito.</summary>
    public static IReadOnlyList<string> SerieDi(string? regolaId)
        => regolaId is null
            ? []
            : (Serie.FirstOrDefault(s => s.Contains(regolaId)) ?? [regolaId]);

    /// <summary>Chiavi per la ricerca nella rubrica dei riti tra i fatti del fascicolo.</summary>
    public static string ChiaviDi(string id) => Chiavi.GetValueOrDefault(id, "");

    /// <summary>Rito del fascicolo a cui applicare il termine, se ben desumibile.</summary>
    public static string? RitoDi(string id)
    {
        // Exact-id test for three appeal rules. Only these exact ids match.
        // CIV_LAV_COSTITUZIONE_APPELLATO and CIV_FAM_COSTITUZIONE_APPELLATO fall through to the
        // lavoro and famiglia prefixes below. CIV_APPELLO, CIV_APPELLO_LUNGO and CIV_CASSAZIONE
        // match no branch at all and return null. The six names this method returns (appello,
        // famiglia, lavoro, semplificato, ordinario, esecuzione) are the same six RitoFascicolo
        // produces, so the two results can be compared as plain strings.
        if (id is "CIV_COSTITUZIONE_APPELLATO" or "CIV_APPELLO_COMPARIRE" or "CIV_APPELLO_NOTE_350BIS")
            return "appello";
        // Prefix test: every id beginning with CIV_FAM_ is famiglia. This includes the family
        // appeal rules, such as CIV_FAM_APPELLO_COMPARIRE and CIV_FAM_REPLICA_APPELLATO, which
        // therefore are never classed as appello. The protection-order notice does not share the
        // prefix, so it is listed by full id. The prefix comparison is case-sensitive, so an id in
        // a different case would not match.
        if (id.StartsWith("CIV_FAM_") || id == "CIV_NOTIFICA_ORDINE_PROTEZIONE") return "famiglia";
        // Same pattern for labour. CIV_LAV_ covers first-instance and appeal labour rules alike,
        // including CIV_LAV_APPELLO_ESTERO, and CIV_ATP_CONTESTAZIONE is added by name. The
        // dismissal rules (CIV_IMPUGNAZIONE_LICENZIAMENTO, CIV_RICORSO_LICENZIAMENTO,
        // CIV_RICORSO_DOPO_CONCILIAZIONE) and CIV_IMPUGNAZIONE_RINUNZIE neither start with
        // CIV_LAV_ nor are named, so they reach the final null.
        if (id.StartsWith("CIV_LAV_") || id == "CIV_ATP_CONTESTAZIONE") return "lavoro";
        // Simplified rite, by two prefixes. CIV_SEMPLIFICATO_ covers the summons term and the
        // defendant's appearance. CIV_281DUODECIES_ covers the memory and the reply, both assigned
        // by the judge in that rite.
        if (id.StartsWith("CIV_SEMPLIFICATO_") || id.StartsWith("CIV_281DUODECIES_")) return "semplificato";
        // Ordinary first-instance rules, by full id: the two summons terms, the two appearance
        // rules and the three 171-ter memories. The closing terms CIV_189_* are not listed and
        // reach null. Their Chiavi entries carry appeal keywords.
        if (id is "CIV_COSTITUZIONE_CONVENUTO" or "CIV_COSTITUZIONE_ATTORE" or "CIV_COMPARIRE"
              or "CIV_COMPARIRE_ESTERO" or "CIV_MEMORIA_171TER_1" or "CIV_MEMORIA_171TER_2"
              or "CIV_MEMORIA_171TER_3")
            return "ordinario";
        // Enforcement, by four prefixes and a list of full ids. CIV_ISTANZA_VENDITA has no
        // trailing underscore, so it matches that rule and also CIV_ISTANZA_VENDITA_AUTOVEICOLI.
        // CIV_ISCRIZIONE_ covers the four registration rules (movable, third-party, real-estate
        // and vehicle seizures). In C#, || binds looser than the is ... or pattern, so the whole
        // pattern is one test on id, combined with the StartsWith calls. Ids not named here, such
        // as CIV_ESECUZIONE_SEQUESTRO or CIV_OPPOSIZIONE_TARDIVA_DI, return null.
        if (id.StartsWith("CIV_PRECETTO_") || id.StartsWith("CIV_ISCRIZIONE_") || id.StartsWith("CIV_ISTANZA_VENDITA")
            || id.StartsWith("CIV_VENDITA_DIRETTA_") || id is "CIV_OPPOSIZIONE_ATTI" or "CIV_ATTO_CREDITO_569"
               or "CIV_RECLAMO_DELEGATO" or "CIV_RECLAMO_ESTINZIONE"
               or "CIV_INIZIO_ESECUZIONE" or "CIV_AVVISO_CREDITORI_ISCRITTI"
               or "CIV_AZIONE_TITOLO_INTERVENUTO" or "CIV_NOTIFICA_INTERVENTO" or "CIV_NOTE_PERIZIA"
               or "CIV_ISTANZA_ASSEGNAZIONE" or "CIV_RIASSUNZIONE_ESECUZIONE"
               or "CIV_ESTENSIONE_PIGNORAMENTO" or "CIV_NOTIFICA_ASSEGNAZIONE_TERZO"
               or "CIV_ESECUZIONE_PA")
            return "esecuzione";
        // Any id that no branch claims gets null; this includes unknown or renamed ids and the
        // empty string. The branches run in order and the first match wins. For the ids in this
        // catalogue the prefixes and names do not overlap, so the order does not change any
        // answer. A null id passes the first is-pattern as false and then throws at the first
        // StartsWith call.
        return null;
    }

    /// <summary>Rito di un fascicolo in base al registro e alla tipologia del rito (vocabolario del fascicolo).</summary>
    public static string? RitoFascicolo(string? registro, string? rito)
    {
        // Both inputs are normalised the same way: null becomes empty and the text is upper-cased
        // with the invariant culture. This lets the tests below use upper-case stems whatever
        // capitalisation the case file uses. string.Contains compares ordinally, so accents and
        // alternative spellings are not folded together. If both inputs are null or empty, no test
        // matches and the result is null.
        var r = (rito ?? "").ToUpperInvariant();
        // The register is compared by equality, not containment. "LAV", "DL", "ESM", "ESIM" and
        // "SIGP" must be the whole upper-cased value, so a register value with surrounding spaces
        // or any suffix matches none of them. The rite text, by contrast, is searched with
        // Contains for stems anywhere in it.
        var reg = (registro ?? "").ToUpperInvariant();
        // Family is tested first, so it beats every later branch: a rite text mentioning both
        // SEPARAZIONE and LAVORO, or a family rite on an LAV register, gives famiglia. The stem
        // SEPARAZION covers separazione and separazioni, and DIVORZI covers divorzio and divorzi.
        // "PERSONE, MINORENNI" must appear exactly as written, with that comma and a single space.
        if (r.Contains("FAMIGLIA") || r.Contains("PERSONE, MINORENNI") || r.Contains("SEPARAZION")
            || r.Contains("DIVORZI")) return "famiglia";
        // Labour can come from either input: the register alone (LAV or DL), or the rite text
        // (LAVORO, or the stem PREVIDENZ, which covers previdenza and previdenziale). This test
        // runs before the enforcement one, so a rite text containing both LAVORO and ESECUZIONE
        // gives lavoro.
        if (reg is "LAV" or "DL" || r.Contains("LAVORO") || r.Contains("PREVIDENZ")) return "lavoro";
        // Enforcement comes from the ESM or ESIM register, or from rite text containing the stems
        // ESECUZION or ESPROPRIAZION, which cover singular and plural. Because this runs before
        // the simplified-rite test, an ESM register whose rite text also mentions SEMPLIFICAT
        // still gives esecuzione.
        if (reg is "ESM" or "ESIM" || r.Contains("ESECUZION") || r.Contains("ESPROPRIAZION")) return "esecuzione";
        // Simplified rite by stem, covering both semplificato and semplificata. It runs before the
        // appeal test, so an appeal heard under the simplified rite, whose text names both, is
        // classed as semplificato.
        if (r.Contains("SEMPLIFICAT")) return "semplificato";
        // Appeal, from three phrasings of second instance. "2 GRADO" needs exactly one space
        // between the digit and the word. Reaching this line means none of the family, labour,
        // enforcement or simplified stems matched.
        if (r.Contains("SECONDO GRADO") || r.Contains("2 GRADO") || r.Contains("APPELLO")) return "appello";
        // Ordinary rite, by the stem ORDINARI (ordinario, ordinaria, ordinari), unless the
        // register is exactly SIGP. In that case the method returns null even when the rite text
        // says ordinary. No other branch looks at SIGP.
        if (r.Contains("ORDINARI") && reg != "SIGP") return "ordinario";
        // Nothing matched, including the case where both inputs are empty. An unrecognised
        // register with no usable rite text gives null rather than a default rite.
        return null;
    }

    /// <summary>
    /// Each call builds a new catalogue with new rules, a new policy and new sources; nothing is
    /// shared between calls. Three helpers build the rules: Ritroso counts
    /// back from a hearing, Avanti counts forward from an event, and Assegnato leaves the number of
    /// days to the judge's order. Versione2 marks a finished rule as version 2 replacing version 1.
    /// Rule ids are matched as plain text in RitoDi, Serie and Chiavi. A renamed id silently drops
    /// out of those lookups: SerieDi then returns a one-item list holding just that id, ChiaviDi an
    /// empty string, and RitoDi null.
    /// </summary>
    public static Catalogo Civile() => new()
    {
        Calendari = [CatalogoIniziale.Calendario()],
        Politiche = [Politica()],
        Regole =
        [
            // Comparizione e costituzione
            Ritroso("CIV_COMPARIRE", "Notifica della citazione - termine a comparire (Italia)",
                "NOTIFICA CITAZIONE", "comparire", 120, true, [
                    F("C.p.c., art. 163-bis, comma 1",
                        "Tra il giorno della notificazione della citazione e quello dell'udienza di comparizione " +
                        "debbono intercorrere termini liberi non minori di centoventi giorni se il luogo della " +
                        "notificazione si trova in Italia e di centocinquanta giorni se si trova all'estero.", Cpc, "163bis")],
                "Udienza = udienza di comparizione indicata nella citazione. La data e' l'ultimo giorno utile per " +
                "notificare (perfezionamento per il notificante).", false),
            Ritroso("CIV_COMPARIRE_ESTERO", "Notifica della citazione all'estero - termine a comparire",
                "NOTIFICA CITAZIONE (ESTERO)", "comparire_estero", 150, true, [
                    F("C.p.c., art. 163-bis, comma 1",
                        "... e di centocinquanta giorni se si trova all'estero.", Cpc, "163bis")],
                "Solo se il luogo della notificazione si trova all'estero.", false),
            Avanti("CIV_COSTITUZIONE_ATTORE", "Costituzione dell'attore (iscrizione a ruolo)", "COSTITUZIONE ATTORE",
                "costituzione_attore", 10, Unita.GiorniCalendario, TipoEvento.Notificazione,
                "data della notificazione della citazione al convenuto (con piu' convenuti: l'ultima, " +
                "per il deposito dell'originale)", [
                    F("C.p.c., art. 165, comma 1",
                        "L'attore, entro dieci giorni dalla notificazione della citazione al convenuto, deve " +
                        "costituirsi in giudizio a mezzo del procuratore ... iscrivendo la causa a ruolo e " +
                        "depositando l'originale della citazione, la procura e i documenti offerti in " +
                        "comunicazione.", Cpc, "165")],
                "Con piu' convenuti l'originale va inserito entro dieci giorni dall'ultima notificazione (art. 165, " +
                "ultimo periodo).", null),
            Versione2(Ritroso("CIV_COSTITUZIONE_CONVENUTO", "Costituzione del convenuto (comparsa di risposta)",
                "COSTITUZIONE CONVENUTO", "costituzione_convenuto", 70, false, [
                    F("C.p.c., art. 166",
                        "Il convenuto deve costituirsi a mezzo del procuratore ... almeno settanta giorni prima " +
                        "dell'udienza di comparizione fissata nell'atto di citazione depositando la comparsa di " +
                        "cui all'articolo 167 ...", Cpc, "166"),
                    F("C.p.c., art. 167, comma 2",
                        "A pena di decadenza deve proporre le eventuali domande riconvenzionali e le eccezioni " +
                        "processuali e di merito che non siano rilevabili d'ufficio.", Cpc, "167")],
                "Udienza = udienza di comparizione fissata nella citazione (o quella fissata dal giudice ai sensi " +
                "dell'art. 168-bis). NON l'udienza differita ai sensi dell'art. 171-bis: il differimento avviene " +
                "dopo la scadenza di questo termine (art. 171-bis, comma 1). Per le parti chiamate o il " +
                "contraddittorio integrato, la nuova udienza fissata dal giudice.", true)),
            // Memorie integrative dell'art. 171-ter
            Ritroso("CIV_MEMORIA_171TER_1", "Prima memoria integrativa (art. 171-ter n. 1)",
                "MEMORIA 171-TER N. 1", "memoria_171ter_1", 40, false, [
                    F("C.p.c., art. 171-ter, n. 1",
                        "Le parti, a pena di decadenza, con memorie integrative possono: 1) almeno quaranta " +
                        "giorni prima dell'udienza di cui all'articolo 183, proporre le domande e le eccezioni " +
                        "che sono conseguenza della domanda riconvenzionale o delle eccezioni proposte dal " +
                        "convenuto o dal terzo, nonche' precisare o modificare le domande, eccezioni e " +
                        "conclusioni gia' proposte ...", Cpc, "171ter")],
                "Udienza = prima udienza di comparizione e trattazione (art. 183), anche quella fissata con il " +
                "decreto dell'art. 171-bis o ai sensi dell'art. 281-duodecies.", true),
            Ritroso("CIV_MEMORIA_171TER_2", "Seconda memoria integrativa (art. 171-ter n. 2)",
                "MEMORIA 171-TER N. 2", "memoria_171ter_2", 20, false, [
                    F("C.p.c., art. 171-ter, n. 2",
                        "2) almeno venti giorni prima dell'udienza, replicare alle domande e alle eccezioni " +
                        "nuove o modificate dalle altre parti, proporre le eccezioni che sono conseguenza delle " +
                        "domande o delle eccezioni nuove da queste formulate nella memoria di cui al numero 1), " +
                        "nonche' indicare i mezzi di prova ed effettuare le produzioni documentali;",
                        Cpc, "171ter")],
                "Udienza = prima udienza di comparizione e trattazione (art. 183).", true),
            Ritroso("CIV_MEMORIA_171TER_3", "Terza memoria integrativa (art. 171-ter n. 3)",
                "MEMORIA 171-TER N. 3", "memoria_171ter_3", 10, false, [
                    F("C.p.c., art. 171-ter, n. 3",
                        "3) almeno dieci giorni prima dell'udienza, replicare alle eccezioni nuove e indicare " +
                        "la prova contraria", Cpc, "171ter")],
                "Udienza = prima udienza di comparizione e trattazione (art. 183).", true),
            // Conclusioni e decisione
            Assegnato("CIV_189_CONCLUSIONI", "Note di precisazione delle conclusioni (art. 189 n. 1)",
                "PRECISAZIONE CONCLUSIONI", "precisazione_conclusioni", 60, [
                    F("C.p.c., art. 189, comma 1, n. 1",
                        "... assegna alle parti, salvo che queste vi rinuncino, i seguenti termini perentori: " +
                        "1) un termine non superiore a sessanta giorni prima dell'udienza per il deposito di " +
                        "note scritte contenenti la sola precisazione delle conclusioni ...", Cpc, "189"),
                    F("C.p.c., art. 352, comma 1, n. 1 (appello)",
                        "1) un termine non superiore a sessanta giorni prima dell'udienza per il deposito di " +
                        "note scritte contenenti la sola precisazione delle conclusioni;", Cpc, "352")],
                "data dell'udienza di rimessione della causa in decisione"),
            Assegnato("CIV_189_CONCLUSIONALI", "Comparse conclusionali (art. 189 n. 2)",
                "COMPARSA CONCLUSIONALE", "conclusionale", 30, [
                    F("C.p.c., art. 189, comma 1, n. 2",
                        "2) un termine non superiore a trenta giorni prima dell'udienza per il deposito " +
                        "delle comparse conclusionali;", Cpc, "189"),
                    F("C.p.c., art. 352, comma 1, n. 2 (appello)",
                        "2) un termine non superiore a trenta giorni prima dell'udienza per il deposito " +
                        "delle comparse conclusionali;", Cpc, "352")],
                "data dell'udienza di rimessione della causa in decisione"),
            Assegnato("CIV_189_REPLICHE", "Memorie di replica (art. 189 n. 3)", "MEMORIA DI REPLICA", "replica_189",
                15, [
                    F("C.p.c., art. 189, comma 1, n. 3",
                        "3) un termine non superiore a quindici giorni prima dell'udienza per il deposito delle " +
                        "memorie di replica.", Cpc, "189"),
                    F("C.p.c., art. 352, comma 1, n. 3 (appello)",
                        "3) un termine non superiore a quindici giorni prima per il deposito delle note di " +
                        "replica.", Cpc, "352")],
                "data dell'udienza di rimessione della causa in decisione"),
            Assegnato("CIV_APPELLO_NOTE_350BIS", "Note conclusionali in appello con discussione orale (art. 350-bis)",
                "NOTE CONCLUSIONALI 350-BIS", "note_350bis", null, [
                    F("C.p.c., art. 350-bis, comma 2",
                        "Dinanzi alla corte di appello l'istruttore, fatte precisare le conclusioni, fissa " +
                        "udienza davanti al collegio e assegna alle parti termine per note conclusionali " +
                        "antecedente alla data dell'udienza.", Cpc, "350bis")],
                "data dell'udienza davanti al collegio fissata dall'istruttore", TipoEvento.Udienza,
                Direzione.Indietro),
            // Rito semplificato e giudice di pace
            Ritroso("CIV_SEMPLIFICATO_COMPARIRE", "Notifica del ricorso (rito semplificato e giudice di pace) - termine a comparire",
                "NOTIFICA RICORSO", "comparire_semplificato", 40, true, [
                    F("C.p.c., art. 281-undecies, comma 2",
                        "Tra il giorno della notificazione del ricorso e quello dell'udienza di comparizione " +
                        "debbono intercorrere termini liberi non minori di quaranta giorni se il luogo della " +
                        "notificazione si trova in Italia e di sessanta giorni se si trova all'estero.", Cpc, "281undecies"),
                    F("C.p.c., art. 318, comma 2 (giudice di pace)",
                        "Il giudice di pace, entro cinque giorni dalla designazione, fissa con decreto " +
                        "l'udienza di comparizione delle parti a norma del comma secondo dell'articolo 281-undecies.", Cpc, "318")],
                "Udienza = udienza di comparizione fissata con il decreto. Estero: sessanta giorni (regola non prevista).", true),
            Ritroso("CIV_SEMPLIFICATO_COSTITUZIONE", "Costituzione del convenuto (rito semplificato e giudice di pace)",
                "COSTITUZIONE CONVENUTO", "costituzione_semplificato", 10, false, [
                    F("C.p.c., art. 281-undecies, comma 2",
                        "Il giudice istruttore ... fissa con decreto l'udienza di comparizione delle parti " +
                        "assegnando il termine per la costituzione del convenuto, che deve avvenire non oltre " +
                        "dieci giorni prima dell'udienza.", Cpc, "281undecies"),
                    F("C.p.c., art. 319, comma 1 (giudice di pace)",
                        "Il convenuto si costituisce a norma dei commi terzo e quarto dell'articolo 281-undecies " +
                        "mediante deposito della comparsa di risposta e, quando occorre, della procura.", Cpc, "319")],
                "Verificare il termine indicato nel decreto di fissazione dell'udienza.", true),
            // Impugnazioni ordinarie
            Avanti("CIV_APPELLO", "Appello - termine breve", "APPELLO", "appello", 30, Unita.GiorniCalendario,
                TipoEvento.Notificazione, "data della notificazione della sentenza (perfezionamento per il destinatario)", [
                    F("C.p.c., art. 325, comma 1",
                        "Il termine per proporre l'appello, la revocazione e l'opposizione di terzo di cui " +
                        "all'articolo 404, secondo comma, e' di trenta giorni.", Cpc, "325"),
                    F("C.p.c., art. 326, comma 1",
                        "I termini stabiliti nell'articolo 325 sono perentori e decorrono dalla notificazione " +
                        "della sentenza, sia per il soggetto notificante che per il destinatario della " +
                        "notificazione, dal momento in cui il relativo procedimento si perfeziona per il destinatario ...", Cpc, "326")],
                "Per la revocazione nei casi dell'art. 395 nn. 1, 2, 3 e 6 e per l'opposizione di terzo la " +
                "decorrenza e' diversa (art. 326): regola non applicabile.", null),
            // Giudizio instaurato dal 04/07/2009 (L. 69/2009): sei mesi. Non si applica al contumace nei
            // casi dell'art. 327, secondo comma del CPC.
            Avanti("CIV_APPELLO_LUNGO", "Appello - termine lungo (sentenza non notificata)",
                "APPELLO (TERMINE LUNGO)", "appello_lungo", 6, Unita.Mesi, TipoEvento.Pubblicazione,
                "data di pubblicazione (deposito) della sentenza", [
                    F("C.p.c., art. 327, comma 1",
                        "Indipendentemente dalla notificazione, l'appello, il ricorso per cassazione e la " +
                        "revocazione per i motivi indicati nei numeri 4 e 5 dell'articolo 395 non possono " +
                        "proporsi dopo decorsi sei mesi dalla pubblicazione della sentenza.", Cpc, "327")],
                "Sei mesi per i giudizi instaurati dal 04/07/2009 (L. 69/2009); prima era un anno: per questo " +
                "la regola chiede la data di iscrizione. Non si applica al contumace nei casi del secondo comma.",
                null,
                condizioni:
                [
                    new Condizione { Campo = "data_iscrizione", Operatore = Operatore.DataDal,
                        Valori = ["2009-07-04"], Descrizione = "giudizio instaurato dal 04/07/2009" }
                ]),
            Avanti("CIV_CASSAZIONE", "Ricorso per cassazione - termine breve", "RICORSO CASSAZIONE", "cassazione", 60,
                Unita.GiorniCalendario, TipoEvento.Notificazione, "data della notificazione della sentenza", [
                    F("C.p.c., art. 325, comma 2",
                        "Il termine per proporre il ricorso per cassazione e' di giorni sessanta", Cpc, "325"),
                    F("C.p.c., art. 326, comma 1",
                        "I termini stabiliti nell'articolo 325 sono perentori e decorrono dalla notificazione " +
                        "della sentenza ...", Cpc, "326")],
                "Evento: notificazione della sentenza impugnata.", null),
            // Giudizio instaurato dal 04/07/2009 (L. 69/2009): sei mesi dalla pubblicazione.
            Avanti("CIV_CASSAZIONE_LUNGO", "Ricorso per cassazione - termine lungo (sentenza non notificata)",
                "RICORSO CASSAZIONE (TERMINE LUNGO)", "cassazione_lungo", 6, Unita.Mesi, TipoEvento.Pubblicazione,
                "data di pubblicazione della sentenza", [
                    F("C.p.c., art. 327, comma 1",
                        "... non possono proporsi dopo decorsi sei mesi dalla pubblicazione della sentenza.",
                        Cpc, "327")],
                "Come per l'appello lungo: sei mesi per i giudizi instaurati dal 04/07/2009.",
                null,
                condizioni:
                [
                    new Condizione { Campo = "data_iscrizione", Operatore = Operatore.DataDal,
                        Valori = ["2009-07-04"], Descrizione = "giudizio instaurato dal 04/07/2009" }
                ]),
            Ritroso("CIV_APPELLO_COMPARIRE", "Notifica dell'atto di appello - termine a comparire (Italia)",
                "NOTIFICA APPELLO", "comparire_appello", 90, true, [
                    F("C.p.c., art. 342, comma 2",
                        "Tra il giorno della citazione e quello della prima udienza di trattazione devono " +
                        "intercorrere termini liberi non minori di novanta giorni se il luogo della notificazione si " +
                        "trova in Italia e di centocinquanta giorni se si trova all'estero", Cpc, "342")],
                "Udienza = prima udienza di trattazione indicata nell'atto di appello. Estero: centocinquanta " +
                "giorni (regola non prevista).", false),
            Ritroso("CIV_COSTITUZIONE_APPELLATO", "Costituzione dell'appellato (e appello incidentale)",
                "COSTITUZIONE APPELLATO", "costituzione_appellato", 20, false, [
                    F("C.p.c., art. 347, comma 1",
                        "Le altre parti si costituiscono in appello almeno venti giorni prima dell'udienza indicata " +
                        "nell'atto di citazione o di quella fissata ai sensi dell'articolo 349-bis, secondo le forme " +
                        "per i procedimenti davanti al tribunale.", Cpc, "347"),
                    F("C.p.c., art. 343, comma 1",
                        "L'appello incidentale si propone, a pena di decadenza, nella comparsa di risposta depositata " +
                        "nel termine previsto dall'articolo 347.", Cpc, "343")],
                "Udienza = quella indicata nell'atto di appello o fissata ai sensi dell'art. 349-bis.", true),
            Avanti("CIV_DEPOSITO_RICORSO_CASSAZIONE", "Deposito del ricorso per cassazione", "DEPOSITO RICORSO CASSAZIONE",
                "deposito_cassazione", 20, Unita.GiorniCalendario, TipoEvento.Notificazione,
                "data dell'ultima notificazione del ricorso alle parti", [
                    F("C.p.c., art. 369, comma 1",
                        "Il ricorso e' depositato, a pena d'improcedibilita', nel termine di giorni venti dall'ultima " +
                        "notificazione alle parti contro le quali e' proposto.", Cpc, "369")],
                "Evento: l'ultima notificazione del ricorso.", null),
            Versione2(Avanti("CIV_CONTRORICORSO", "Controricorso (ed eventuale ricorso incidentale)", "CONTRORICORSO",
                "controricorso", 40, Unita.GiorniCalendario, TipoEvento.Notificazione,
                "data della notificazione del ricorso per cassazione", [
                    F("C.p.c., art. 370, comma 1",
                        "La parte contro la quale il ricorso e' diretto, se intende contradire, deve farlo mediante " +
                        "controricorso da depositare entro quaranta giorni dalla notificazione del ricorso.", Cpc, "370"),
                    F("C.p.c., art. 371, comma 1",
                        "La parte di cui all'articolo precedente deve proporre con l'atto contenente il " +
                        "controricorso l'eventuale ricorso incidentale contro la stessa sentenza.", Cpc, "371")],
                "Evento: notificazione del ricorso alla parte assistita. Per i ricorsi notificati prima del " +
                "01/01/2023 valeva il vecchio art. 370 (art. 35, comma 5, D.Lgs. 149/2022).",
                regimeDal: new DateOnly(2023, 1, 1))),
            Ritroso("CIV_MEMORIE_CASSAZIONE", "Memorie illustrative in Cassazione", "MEMORIA CASSAZIONE",
                "memoria_cassazione", 10, false, [
                    F("C.p.c., art. 380-bis.1, comma 1",
                        "Le parti possono depositare le loro sintetiche memorie illustrative non oltre dieci giorni " +
                        "prima dell'adunanza.", Cpc, "380bis.1"),
                    F("C.p.c., art. 378, comma 2",
                        "Le parti possono depositare sintetiche memorie illustrative non oltre dieci giorni prima " +
                        "dell'udienza", Cpc, "378")],
                "Udienza = adunanza in camera di consiglio o udienza pubblica.", false),
            Avanti("CIV_ISTANZA_DECISIONE_380BIS", "Istanza di decisione dopo la proposta di definizione accelerata",
                "ISTANZA DI DECISIONE", "istanza_380bis", 40, Unita.GiorniCalendario, TipoEvento.Comunicazione,
                "data della comunicazione della proposta di definizione", [
                    F("C.p.c., art. 380-bis, comma 2",
                        "Entro quaranta giorni dalla comunicazione la parte ricorrente, con istanza sottoscritta dal " +
                        "difensore ..., puo' chiedere la decisione. In mancanza, il ricorso si intende rinunciato e la " +
                        "Corte provvede ai sensi dell'articolo 391.", Cpc, "380bis")],
                "Evento: comunicazione della proposta ai difensori.", null),
            Avanti("CIV_OPPOSIZIONE_DI", "Opposizione a decreto ingiuntivo", "OPPOSIZIONE DECRETO INGIUNTIVO",
                "opposizione_di", 40, Unita.GiorniCalendario, TipoEvento.Notificazione,
                "data della notificazione del decreto ingiuntivo", [
                    F("C.p.c., art. 641, comma 1",
                        "... ingiunge all'altra parte di pagare ... nel termine di quaranta giorni, con l'espresso " +
                        "avvertimento che nello stesso termine puo' essere fatta opposizione ...", Cpc, "641"),
                    F("C.p.c., art. 641, comma 2",
                        "Quando concorrono giusti motivi, il termine puo' essere ridotto sino a dieci giorni oppure " +
                        "aumentato a sessanta. Se l'intimato risiede in uno degli altri Stati dell'Unione europea, " +
                        "il termine e' di cinquanta giorni ... Se l'intimato risiede in altri Stati, il termine " +
                        "e' di sessanta giorni ...", Cpc, "641")],
                "Se il decreto indica un termine diverso (ridotto, aumentato, intimato all'estero) vale quello: " +
                "correggere a mano la data.", null),
            Avanti("CIV_PRECETTO_EFFICACIA", "Inizio dell'esecuzione prima che il precetto perda efficacia",
                "INIZIO ESECUZIONE (PRECETTO)", "precetto_90", 90, Unita.GiorniCalendario, TipoEvento.Notificazione,
                "data della notificazione del precetto", [
                    F("C.p.c., art. 481, comma 1",
                        "Il precetto diventa inefficace, se nel termine di novanta giorni dalla sua notificazione " +
                        "non e' iniziata l'esecuzione.", Cpc, "481")],
                "Se e' proposta opposizione al precetto il termine resta sospeso (art. 481, comma 2): correggere " +
                "a mano.", null),
            // Pignoramenti: iscrizione a ruolo, istanza di vendita, opposizioni
            Avanti("CIV_ISCRIZIONE_MOBILIARE", "Iscrizione a ruolo del pignoramento mobiliare", "ISCRIZIONE A RUOLO PIGNORAMENTO",
                "iscrizione_518", 15, Unita.GiorniCalendario, TipoEvento.Altro,
                "data della consegna al creditore del verbale di pignoramento, del titolo e del precetto", [
                    F("C.p.c., art. 518",
                        "Compiute le operazioni, l'ufficiale giudiziario consegna senza ritardo al creditore il " +
                        "processo verbale, il titolo esecutivo e il precetto. Il creditore iscrive a ruolo il " +
                        "processo ... depositando copie conformi degli atti di cui al periodo precedente entro " +
                        "quindici giorni dalla consegna, a pena di inefficacia del pignoramento.", Cpc, "518")],
                "Evento: consegna degli atti al creditore da parte dell'ufficiale giudiziario.", null),
            Avanti("CIV_ISCRIZIONE_PRESSO_TERZI", "Iscrizione a ruolo del pignoramento presso terzi",
                "ISCRIZIONE A RUOLO PIGNORAMENTO", "iscrizione_543", 30, Unita.GiorniCalendario, TipoEvento.Altro,
                "data della consegna al creditore dell'originale dell'atto di citazione", [
                    F("C.p.c., art. 543",
                        "Eseguita l'ultima notificazione, l'ufficiale giudiziario consegna senza ritardo al " +
                        "creditore l'originale dell'atto di citazione. Il creditore iscrive a ruolo il " +
                        "processo ... depositando copie conformi dell'atto di citazione, del titolo esecutivo " +
                        "e del precetto entro trenta giorni dalla consegna, a pena di inefficacia del pignoramento.", Cpc, "543")],
                "Entro l'udienza di comparizione va notificato al terzo l'avviso di avvenuta iscrizione a ruolo " +
                "e depositato nel fascicolo (art. 543): termine non calcolato da questa regola.", null),
            Avanti("CIV_ISCRIZIONE_IMMOBILIARE", "Iscrizione a ruolo del pignoramento immobiliare",
                "ISCRIZIONE A RUOLO PIGNORAMENTO", "iscrizione_557", 15, Unita.GiorniCalendario, TipoEvento.Altro,
                "data della consegna al creditore dell'atto di pignoramento e della nota di trascrizione", [
                    F("C.p.c., art. 557, comma 2",
                        "Il creditore iscrive a ruolo il processo presso il tribunale competente per " +
                        "l'esecuzione depositando copie conformi del titolo esecutivo, del precetto, dell'atto " +
                        "di pignoramento e della nota di trascrizione entro quindici giorni dalla consegna " +
                        "dell'atto di pignoramento, a pena di inefficacia del pignoramento stesso.", Cpc, "557")],
                "Evento: consegna dell'atto di pignoramento al creditore (art. 557, comma 1).", null),
            Versione2(Avanti("CIV_ISTANZA_VENDITA", "Istanza di assegnazione o di vendita", "ISTANZA DI VENDITA",
                "istanza_vendita", 45, Unita.GiorniCalendario, TipoEvento.Altro, "data del compimento del pignoramento", [
                    F("C.p.c., art. 497",
                        "Il pignoramento perde efficacia quando dal suo compimento sono trascorsi quarantacinque " +
                        "giorni senza che sia stata richiesta l'assegnazione o la vendita", Cpc, "497"),
                    F("C.p.c., art. 567, comma 2 (immobiliare)",
                        "Il creditore che richiede la vendita deve provvedere a depositare, entro il termine " +
                        "previsto dall'articolo 497, l'estratto del catasto, nonche' i certificati delle " +
                        "iscrizioni e trascrizioni relative all'immobile pignorato effettuate nei venti anni " +
                        "anteriori alla trascrizione del pignoramento; tale documentazione puo' essere " +
                        "sostituita da un certificato notarile attestante le risultanze delle visure catastali " +
                        "e dei registri immobiliari.", Cpc, "567")],
                "Evento: compimento del pignoramento (mobiliare: verbale; presso terzi e immobiliare: ultima " +
                "notificazione). L'istanza non si puo' depositare prima del termine dell'art. 501. Nell'immobiliare, " +
                "entro lo stesso termine, la documentazione ipocatastale (proroga possibile, art. 567, comma 3).",
                null)),
            Avanti("CIV_OPPOSIZIONE_ATTI", "Opposizione agli atti esecutivi", "OPPOSIZIONE AGLI ATTI ESECUTIVI",
                "opposizione_617", 20, Unita.GiorniCalendario, TipoEvento.Notificazione,
                "data della notificazione del titolo o del precetto, del primo atto di esecuzione o del compimento dell'atto", [
                    F("C.p.c., art. 617",
                        "... con atto di citazione da notificarsi nel termine perentorio di venti giorni " +
                        "dalla notificazione del titolo esecutivo o del precetto. ... si propongono " +
                        "con ricorso al giudice dell'esecuzione nel termine perentorio di venti giorni dal " +
                        "primo atto di esecuzione, se riguardano il titolo esecutivo o il precetto, oppure " +
                        "dal giorno in cui i singoli atti furono compiuti", Cpc, "617")],
                "Indicare l'evento giusto secondo il caso (titolo/precetto, primo atto di esecuzione, singolo atto).", null),
            Avanti("CIV_RECLAMO_ESTINZIONE", "Reclamo contro l'ordinanza sull'estinzione del processo esecutivo",
                "RECLAMO ART. 630", "reclamo_630", 20, Unita.GiorniCalendario, TipoEvento.Comunicazione,
                "data dell'udienza o della comunicazione dell'ordinanza", [
                    F("C.p.c., art. 630, comma 3",
                        "Contro l'ordinanza che dichiara l'estinzione ovvero rigetta l'eccezione relativa e' " +
                        "ammesso reclamo ... nel termine perentorio di venti giorni dall'udienza o dalla " +
                        "comunicazione dell'ordinanza ...", Cpc, "630")],
                "Evento: udienza in cui e' pronunciata l'ordinanza o sua comunicazione.", null),
            // Procedimenti cautelari: sospensione feriale esclusa (art. 92 R.D. 12/1941)
            Avanti("CIV_RECLAMO_CAUTELARE", "Reclamo contro il provvedimento cautelare", "RECLAMO CAUTELARE",
                "reclamo_669terdecies", 15, Unita.GiorniCalendario, TipoEvento.Comunicazione,
                "data della pronuncia in udienza o della comunicazione o notificazione, se anteriore", [
                    F("C.p.c., art. 669-terdecies, comma 1",
                        "Contro l'ordinanza con la quale e' stato concesso o negato il provvedimento cautelare e' " +
                        "ammesso reclamo nel termine perentorio di quindici giorni dalla pronuncia in udienza " +
                        "ovvero dalla comunicazione o dalla notificazione se anteriore.", Cpc, "669terdecies"),
                    EsclusioniFeriali],
                "Procedimenti cautelari: sospensione feriale esclusa (art. 92 R.D. 12/1941).",
                null, ApplicabilitaSospensione.Esclusa),
            Avanti("CIV_MERITO_DOPO_CAUTELARE", "Inizio del giudizio di merito dopo il provvedimento cautelare ante causam",
                "INIZIO GIUDIZIO DI MERITO", "merito_669octies", 60, Unita.GiorniCalendario, TipoEvento.Comunicazione,
                "data della pronuncia in udienza o della comunicazione dell'ordinanza", [
                    F("C.p.c., art. 669-octies, commi 1-3",
                        "L'ordinanza di accoglimento ... deve fissare un termine perentorio non superiore a " +
                        "sessanta giorni per l'inizio del giudizio di merito ... In mancanza di fissazione del " +
                        "termine da parte del giudice, la causa di merito deve essere iniziata entro il termine " +
                        "perentorio di sessanta giorni. Il termine decorre dalla pronuncia dell'ordinanza se " +
                        "avvenuta in udienza o altrimenti dalla sua comunicazione.", Cpc, "669octies"),
                    EsclusioniFeriali],
                "Vale il termine fissato dal giudice se piu' breve: correggere a mano. Non si applica ai " +
                "provvedimenti d'urgenza ex art. 700 e agli altri anticipatori (art. 669-octies, ultimo comma).",
                null, ApplicabilitaSospensione.Esclusa),
            Avanti("CIV_RECLAMO_CAMERALE", "Reclamo contro il decreto camerale (volontaria giurisdizione)",
                "RECLAMO VG", "reclamo_739", 10, Unita.GiorniCalendario, TipoEvento.Comunicazione,
                "data della comunicazione (o notificazione, se il decreto e' dato in confronto di piu' parti)", [
                    F("C.p.c., art. 739, comma 2",
                        "Il reclamo deve essere proposto nel termine perentorio di dieci giorni dalla comunicazione " +
                        "del decreto, se e' dato in confronto di una sola parte, o dalla notificazione se e' " +
                        "dato in confronto di piu' parti.", Cpc, "739")],
                "Con piu' parti il termine decorre dalla notificazione.", null),
            // Controversie di lavoro e previdenza: sospensione feriale esclusa
            Avanti("CIV_LAV_NOTIFICA_RICORSO", "Notifica del ricorso e del decreto (lavoro)",
                "NOTIFICA RICORSO LAVORO", "lav_notifica", 10, Unita.GiorniCalendario, TipoEvento.Altro,
                "data di pronuncia del decreto di fissazione dell'udienza", [
                    F("C.p.c., art. 415, comma 4",
                        "Il ricorso, unitamente al decreto di fissazione dell'udienza, deve essere notificato al " +
                        "convenuto, a cura dell'attore, entro dieci giorni dalla data di pronuncia del decreto, " +
                        "salvo quanto disposto dall'articolo 417.", Cpc, "415"),
                    EsclusioniFeriali],
                "Controversie di lavoro e previdenza: sospensione feriale esclusa (art. 3 L. 742/1969).",
                null, ApplicabilitaSospensione.Esclusa),
            Ritroso("CIV_LAV_COMPARIRE", "Termine a comparire nel rito del lavoro", "NOTIFICA RICORSO LAVORO (A COMPARIRE)",
                "lav_comparire", 30, false, [
                    F("C.p.c., art. 415, commi 5-6",
                        "Tra la data di notificazione al convenuto e quella dell'udienza di discussione deve " +
                        "intercorrere un termine non minore di trenta giorni. Il termine ... e' elevato a " +
                        "quaranta giorni ... nel caso in cui la notificazione ... debba effettuarsi all'estero.",
                        Cpc, "415"),
                    EsclusioniFeriali],
                "Estero: quaranta giorni (regola non prevista). Il testo non dice \"liberi\": calcolo a giorni " +
                "pieni da verificare.", false, ApplicabilitaSospensione.Esclusa),
            Ritroso("CIV_LAV_COSTITUZIONE", "Costituzione del convenuto nel rito del lavoro (memoria difensiva)",
                "COSTITUZIONE CONVENUTO LAVORO", "lav_costituzione", 10, false, [
                    F("C.p.c., art. 416, commi 1-2",
                        "Il convenuto deve costituirsi almeno dieci giorni prima della udienza .... " +
                        "La costituzione del convenuto si effettua mediante deposito ... di una memoria " +
                        "difensiva, nella quale devono essere proposte, a pena di decadenza, le eventuali " +
                        "domande in via riconvenzionale e le eccezioni processuali e di merito che non siano " +
                        "rilevabili d'ufficio.", Cpc, "416"),
                    EsclusioniFeriali],
                "Udienza = udienza di discussione fissata con il decreto.", false, ApplicabilitaSospensione.Esclusa),
            // Appello in materia di lavoro: sospensione feriale esclusa
            Avanti("CIV_LAV_APPELLO", "Appello nel rito del lavoro", "APPELLO LAVORO", "lav_appello", 30,
                Unita.GiorniCalendario, TipoEvento.Notificazione, "data della notificazione della sentenza", [
                    F("C.p.c., art. 434, comma 2",
                        "Il ricorso deve essere depositato ... entro trenta giorni dalla notificazione della " +
                        "sentenza, oppure entro quaranta giorni nel caso in cui la notificazione abbia dovuto " +
                        "effettuarsi allo estero", Cpc, "434"),
                    EsclusioniFeriali],
                "Estero: quaranta giorni (regola non prevista). Senza notificazione vale il termine lungo " +
                "dell'art. 327.", null, ApplicabilitaSospensione.Esclusa),
            Ritroso("CIV_LAV_COSTITUZIONE_APPELLATO", "Costituzione dell'appellato nel rito del lavoro (e appello incidentale)",
                "COSTITUZIONE APPELLATO LAVORO", "lav_costituzione_appellato", 10, false, [
                    F("C.p.c., art. 436, commi 1 e 3",
                        "L'appellato deve costituirsi almeno dieci giorni prima della udienza. ... " +
                        "L'appello incidentale deve essere proposto, a pena di decadenza, nella memoria di " +
                        "costituzione, da notificarsi, a cura dell'appellato, alla controparte almeno dieci " +
                        "giorni prima dell'udienza ...", Cpc, "436"),
                    EsclusioniFeriali],
                "Udienza = udienza di discussione fissata per l'appello.", false, ApplicabilitaSospensione.Esclusa),
            // Persone, minorenni e famiglie
            Ritroso("CIV_FAM_COSTITUZIONE", "Costituzione del convenuto (persone, minorenni e famiglie)",
                "COSTITUZIONE CONVENUTO FAMIGLIA", "fam_costituzione", 30, false, [
                    F("C.p.c., art. 473-bis.14, comma 2",
                        "Il presidente ... fissa l'udienza di prima comparizione delle parti assegnando il " +
                        "termine per la costituzione del convenuto, che deve avvenire almeno trenta giorni " +
                        "prima dell'udienza.", Cpc, "473bis.14")],
                "In caso di urgenza il giudice puo' abbreviare fino alla meta' i termini (art. 473-bis.14, " +
                "ultimo comma): correggere a mano.", true),
            Ritroso("CIV_FAM_MEMORIA_ATTORE", "Memoria dell'attore (art. 473-bis.17, comma 1)",
                "MEMORIA ATTORE 473-BIS.17", "fam_memoria_1", 20, false, [
                    F("C.p.c., art. 473-bis.17, comma 1",
                        "Entro venti giorni prima della data dell'udienza, l'attore puo' depositare memoria " +
                        "con cui prendere posizione ... nonche', a pena di decadenza, modificare o precisare " +
                        "le domande e le conclusioni gia' formulate ...", Cpc, "473bis.17")],
                "Udienza = udienza di prima comparizione.", true),
            Ritroso("CIV_FAM_MEMORIA_CONVENUTO", "Memoria del convenuto (art. 473-bis.17, comma 2)",
                "MEMORIA CONVENUTO 473-BIS.17", "fam_memoria_2", 10, false, [
                    F("C.p.c., art. 473-bis.17, comma 2",
                        "Entro dieci giorni prima della data dell'udienza, il convenuto puo' depositare " +
                        "un'ulteriore memoria con cui, a pena di decadenza, precisare e modificare le domande, " +
                        "le eccezioni e le conclusioni gia' proposte ...", Cpc, "473bis.17")],
                "Udienza = udienza di prima comparizione.", true),
            Ritroso("CIV_FAM_MEMORIA_ATTORE_2", "Ulteriore memoria dell'attore (art. 473-bis.17, comma 3)",
                "MEMORIA ATTORE 473-BIS.17 (PROVA CONTRARIA)", "fam_memoria_3", 5, false, [
                    F("C.p.c., art. 473-bis.17, comma 3",
                        "Entro cinque giorni prima della data dell'udienza, l'attore puo' depositare ulteriore " +
                        "memoria per le sole indicazioni di prova contraria rispetto ai mezzi istruttori " +
                        "dedotti nella memoria di cui al secondo comma", Cpc, "473bis.17")],
                "Udienza = udienza di prima comparizione.", true),
            Avanti("CIV_REGOLAMENTO_COMPETENZA", "Regolamento di competenza: notifica del ricorso", "REGOLAMENTO DI COMPETENZA (NOTIFICA)",
                "regolamento_competenza", 30, Unita.GiorniCalendario, TipoEvento.Comunicazione,
                "data della comunicazione dell'ordinanza che ha pronunciato sulla competenza", [
                    F("C.p.c., art. 47, comma 2",
                        "Il ricorso deve essere notificato alle parti che non vi hanno aderito entro il termine " +
                        "perentorio di trenta giorni dalla comunicazione della ordinanza che abbia pronunciato " +
                        "sulla competenza", Cpc, "47")],
                "Nel caso dell'art. 43, secondo comma, il termine decorre dalla notificazione dell'impugnazione ordinaria.", null),
            Avanti("CIV_REGOLAMENTO_COMPETENZA_DEPOSITO", "Regolamento di competenza: deposito del ricorso",
                "REGOLAMENTO DI COMPETENZA (DEPOSITO)", "regolamento_competenza_deposito", 20,
                Unita.GiorniCalendario, TipoEvento.Notificazione, "data dell'ultima notificazione del ricorso alle altre parti", [
                    F("C.p.c., art. 47, comma 3",
                        "La parte che propone l'istanza deve depositare il ricorso, con i documenti necessari, " +
                        "nel termine perentorio di venti giorni dall'ultima notificazione alle altre parti.", Cpc, "47")],
                "Evento: l'ultima notificazione.", null),
            Avanti("CIV_REGOLAMENTO_COMPETENZA_SCRITTI", "Regolamento di competenza: scritture difensive delle altre parti",
                "REGOLAMENTO DI COMPETENZA (SCRITTURE)", "regolamento_competenza_scritti", 40,
                Unita.GiorniCalendario, TipoEvento.Notificazione,
                "data della notificazione del ricorso o della comunicazione dell'ordinanza del giudice", [
                    F("C.p.c., art. 47, ultimo comma",
                        "Le parti alle quali e' notificato il ricorso o comunicata l'ordinanza del giudice, " +
                        "possono, nei quaranta giorni successivi, depositare alla Corte di cassazione scritture " +
                        "difensive e documenti", Cpc, "47")],
                "Vale anche per il regolamento d'ufficio (dalla comunicazione dell'ordinanza).", null),
            Avanti("CIV_RIASSUNZIONE_INCOMPETENZA", "Riassunzione davanti al giudice dichiarato competente",
                "RIASSUNZIONE (COMPETENZA)", "riassunzione_50", 3, Unita.Mesi, TipoEvento.Comunicazione,
                "data della comunicazione dell'ordinanza di regolamento o che dichiara l'incompetenza", [
                    F("C.p.c., art. 50, comma 1",
                        "Se la riassunzione della causa davanti al giudice dichiarato competente avviene nel " +
                        "termine fissato nella ordinanza dal giudice e in mancanza in quello di tre mesi dalla " +
                        "comunicazione della ordinanza di regolamento o della ordinanza che dichiara " +
                        "l'incompetenza del giudice adito, il processo continua davanti al nuovo giudice.", Cpc, "50")],
                "Se l'ordinanza fissa un termine diverso vale quello: in tal caso non usare questa regola.", null),
            Avanti("CIV_RIASSUNZIONE_RICUSAZIONE", "Riassunzione dopo l'ordinanza sulla ricusazione", "RIASSUNZIONE (RICUSAZIONE)",
                "riassunzione_54", 6, Unita.Mesi, TipoEvento.Comunicazione,
                "data in cui la cancelleria ha dato notizia dell'ordinanza alle parti", [
                    F("C.p.c., art. 54, ultimo comma",
                        "Dell'ordinanza e' data notizia dalla cancelleria al giudice e alle parti, le quali " +
                        "debbono provvedere alla riassunzione della causa nel termine perentorio di sei mesi", Cpc, "54")],
                "Evento: la notizia dell'ordinanza data dalla cancelleria.", null),
            Assegnato("CIV_NOTE_101", "Memorie sulla questione rilevata d'ufficio (art. 101)",
                "MEMORIA QUESTIONE RILEVATA D'UFFICIO", "note_101", 40, [
                    F("C.p.c., art. 101, comma 2",
                        "Se ritiene di porre a fondamento della decisione una questione rilevata d'ufficio, " +
                        "il giudice riserva la decisione, assegnando alle parti, a pena di nullita', un " +
                        "termine, non inferiore a venti giorni e non superiore a quaranta giorni dalla " +
                        "comunicazione, per il deposito ... di memorie contenenti osservazioni sulla " +
                        "medesima questione", Cpc, "101")],
                "data della comunicazione del provvedimento che assegna il termine", TipoEvento.Comunicazione,
                Direzione.Avanti, false),
            // Udienze da remoto: richiesta di presenza fisica e opposizione alla trattazione scritta
            Avanti("CIV_PRESENZA_127BIS", "Richiesta di udienza in presenza (udienza da remoto)", "RICHIESTA UDIENZA IN PRESENZA",
                "presenza_127bis", 5, Unita.GiorniCalendario, TipoEvento.Comunicazione,
                "data della comunicazione del provvedimento che dispone l'udienza da remoto", [
                    F("C.p.c., art. 127-bis, comma 2",
                        "Ciascuna parte costituita, entro cinque giorni dalla comunicazione, puo' chiedere " +
                        "che l'udienza si svolga in presenza.", Cpc, "127bis")],
                "Applicabile dal 01/01/2023 anche ai procedimenti pendenti (art. 35, comma 2, D.Lgs. 149/2022).",
                regimeDal: new DateOnly(2023, 1, 1)),
            Avanti("CIV_OPPOSIZIONE_127TER", "Opposizione alla trattazione scritta (note scritte)", "OPPOSIZIONE TRATTAZIONE SCRITTA",
                "opposizione_127ter", 5, Unita.GiorniCalendario, TipoEvento.Comunicazione,
                "data della comunicazione del provvedimento che sostituisce l'udienza con le note scritte", [
                    F("C.p.c., art. 127-ter, comma 2",
                        "Ciascuna parte costituita puo' opporsi entro cinque giorni dalla comunicazione; il " +
                        "giudice provvede nei cinque giorni successivi con decreto non impugnabile", Cpc, "127ter")],
                "Il termine per le note e' quello fissato dal giudice (non inferiore a quindici giorni): il " +
                "giorno di scadenza vale come data di udienza. Applicabile dal 01/01/2023 (art. 35, comma 2, " +
                "D.Lgs. 149/2022).", regimeDal: new DateOnly(2023, 1, 1)),
            Avanti("CIV_RECLAMO_178", "Reclamo al collegio contro l'ordinanza che dichiara l'estinzione",
                "RECLAMO AL COLLEGIO (ESTINZIONE)", "reclamo_178", 10, Unita.GiorniCalendario, TipoEvento.Comunicazione,
                "data della pronuncia in udienza o della comunicazione dell'ordinanza", [
                    F("C.p.c., art. 178, comma 3",
                        "Il reclamo deve essere proposto nel termine perentorio di dieci giorni, decorrente " +
                        "dalla pronuncia della ordinanza se avvenuta in udienza, o altrimenti decorrente " +
                        "dalla comunicazione dell'ordinanza medesima.", Cpc, "178")],
                "Solo per l'ordinanza del giudice istruttore che non opera come giudice unico.", null),
            Avanti("CIV_186TER_COSTITUZIONE", "Costituzione del contumace dopo l'ordinanza-ingiunzione (art. 186-ter)",
                "COSTITUZIONE DOPO ORDINANZA 186-TER", "costituzione_186ter", 20, Unita.GiorniCalendario,
                TipoEvento.Notificazione, "data della notificazione dell'ordinanza al contumace", [
                    F("C.p.c., art. 186-ter, ultimo comma",
                        "In tal caso l'ordinanza deve altresi' contenere l'espresso avvertimento che, ove la " +
                        "parte non si costituisca entro il termine di venti giorni dalla notifica, diverra' " +
                        "esecutiva ai sensi dell'articolo 647.", Cpc, "186ter")],
                "Riguarda la parte contumace destinataria dell'ordinanza.", null),
            Avanti("CIV_186QUATER_SENTENZA", "Richiesta di sentenza dopo l'ordinanza dell'art. 186-quater",
                "RICHIESTA SENTENZA 186-QUATER", "sentenza_186quater", 30, Unita.GiorniCalendario,
                TipoEvento.Comunicazione, "data della pronuncia in udienza o della comunicazione dell'ordinanza", [
                    F("C.p.c., art. 186-quater, ultimo comma",
                        "L'ordinanza acquista l'efficacia della sentenza impugnabile sull'oggetto dell'istanza " +
                        "se la parte intimata non manifesta entro trenta giorni dalla sua pronuncia in udienza " +
                        "o dalla comunicazione, con ricorso notificato all'altra parte e depositato ..., la " +
                        "volonta' che sia pronunciata la sentenza", Cpc, "186quater")],
                "Ricorso da notificare e depositare entro il termine.", null),
            Assegnato("CIV_275BIS_CONCLUSIONI", "Note di precisazione delle conclusioni (art. 275-bis, collegio)",
                "PRECISAZIONE CONCLUSIONI 275-BIS", "conclusioni_275bis", 30, [
                    F("C.p.c., art. 275-bis, comma 1",
                        "Il giudice istruttore, quando ritiene che la causa puo' essere decisa a seguito di " +
                        "discussione orale, fissa udienza davanti al collegio e assegna alle parti termine, " +
                        "anteriore all'udienza, non superiore a trenta giorni per il deposito di note " +
                        "limitate alla precisazione delle conclusioni", Cpc, "275bis")],
                "data dell'udienza di discussione davanti al collegio", TipoEvento.Udienza,
                Direzione.Indietro),
            Assegnato("CIV_275BIS_NOTE", "Note conclusionali (art. 275-bis, collegio)", "NOTE CONCLUSIONALI 275-BIS",
                "note_275bis", 15, [
                    F("C.p.c., art. 275-bis, comma 1",
                        "... e un ulteriore termine non superiore a quindici giorni per note conclusionali.", Cpc, "275bis")],
                "data dell'udienza di discussione davanti al collegio", TipoEvento.Udienza,
                Direzione.Indietro),
            Assegnato("CIV_281DUODECIES_MEMORIA", "Memoria integrativa nel rito semplificato (art. 281-duodecies)",
                "MEMORIA 281-DUODECIES", "memoria_281duodecies", 20, [
                    F("C.p.c., art. 281-duodecies, comma 4",
                        "Quando l'esigenza sorge dalle difese della controparte, il giudice, se richiesto, " +
                        "concede alle parti un termine perentorio non superiore a venti giorni per precisare " +
                        "e modificare le domande, le eccezioni e le conclusioni, per indicare i mezzi di " +
                        "prova e produrre documenti", Cpc, "281duodecies")],
                "data dell'udienza in cui il giudice concede il termine", TipoEvento.Udienza, Direzione.Avanti),
            Assegnato("CIV_281DUODECIES_REPLICA", "Replica e prova contraria nel rito semplificato (art. 281-duodecies)",
                "REPLICA 281-DUODECIES", "replica_281duodecies", 10, [
                    F("C.p.c., art. 281-duodecies, comma 4",
                        "... e un ulteriore termine non superiore a dieci giorni per replicare e dedurre " +
                        "prova contraria.", Cpc, "281duodecies")],
                "data di scadenza del termine per la memoria (primo termine)", TipoEvento.Altro, Direzione.Avanti),
            Avanti("CIV_RIASSUNZIONE_SOSPENSIONE", "Istanza di prosecuzione dopo la sospensione", "PROSECUZIONE DOPO SOSPENSIONE",
                "prosecuzione_297", 3, Unita.Mesi, TipoEvento.Altro,
                "data di cessazione della causa di sospensione o di passaggio in giudicato della sentenza pregiudicante", [
                    F("C.p.c., art. 297, comma 1",
                        "Se col provvedimento di sospensione non e' stata fissata l'udienza in cui il processo " +
                        "deve proseguire, le parti debbono chiederne la fissazione entro il termine perentorio " +
                        "di tre mesi dalla cessazione della causa di sospensione", Cpc, "297")],
                "Nella sospensione concordata (art. 296) l'istanza va proposta dieci giorni prima della scadenza del periodo.", null),
            Avanti("CIV_RIASSUNZIONE_INTERRUZIONE", "Prosecuzione o riassunzione dopo l'interruzione", "RIASSUNZIONE (INTERRUZIONE)",
                "riassunzione_305", 3, Unita.Mesi, TipoEvento.Altro, "data dell'interruzione (o della conoscenza legale dell'evento interruttivo)", [
                    F("C.p.c., art. 305",
                        "Il processo deve essere proseguito o riassunto entro il termine perentorio di tre " +
                        "mesi dall'interruzione, altrimenti si estingue", Cpc, "305")],
                "Per la parte non colpita dall'evento il termine decorre, secondo la giurisprudenza, dalla conoscenza legale dell'evento interruttivo: indicare quella data.", null),
            Avanti("CIV_RIASSUNZIONE_CANCELLAZIONE", "Riassunzione dopo la cancellazione dal ruolo", "RIASSUNZIONE (CANCELLAZIONE)",
                "riassunzione_307", 3, Unita.Mesi, TipoEvento.Comunicazione, "data del provvedimento di cancellazione (o scadenza del termine di costituzione del convenuto)", [
                    F("C.p.c., art. 307, comma 1",
                        "il processo ... deve essere riassunto davanti allo stesso giudice nel termine perentorio di tre mesi, che decorre rispettivamente dalla scadenza del termine per la costituzione del convenuto a norma dell'art. 166, o dalla data del provvedimento di cancellazione; altrimenti il processo si estingue.", Cpc, "307")],
                "Evento: la data del provvedimento di cancellazione.", null),
            Avanti("CIV_REVOCAZIONE", "Revocazione (termine breve)", "REVOCAZIONE", "revocazione", 30, Unita.GiorniCalendario, TipoEvento.Notificazione,
                "data della notificazione della sentenza (per i nn. 1, 2, 3 e 6 dell'art. 395: data della scoperta)", [
                    F("C.p.c., art. 325, comma 1",
                        "Il termine per proporre l'appello, la revocazione e l'opposizione di terzo di cui all'articolo 404, secondo comma, e' di trenta giorni.", Cpc, "325"),
                    F("C.p.c., art. 326, comma 1",
                        "I termini stabiliti nell'articolo 325 sono perentori e decorrono dalla notificazione della sentenza ... tranne per i casi previsti nei numeri 1, 2, 3 e 6 dell'articolo 395 e negli articoli 397 e 404 secondo comma, riguardo ai quali il termine decorre dal giorno in cui e' stato scoperto il dolo o la falsita' o la collusione o e' stato recuperato il documento", Cpc, "326")],
                "Revocazione per i nn. 4 e 5 senza notificazione: termine lungo dell'art. 327.", null),
            Avanti("CIV_DEPOSITO_REVOCAZIONE", "Deposito della citazione per revocazione", "DEPOSITO CITAZIONE REVOCAZIONE",
                "deposito_399", 20, Unita.GiorniCalendario, TipoEvento.Notificazione,
                "data della notificazione della citazione per revocazione", [
                    F("C.p.c., art. 399, comma 1",
                        "Se la revocazione e' proposta davanti al tribunale o alla corte d'appello, la citazione deve essere depositata a pena di improcedibilita', entro venti giorni dalla notificazione", Cpc, "399")],
                "Le altre parti si costituiscono nello stesso termine.", null),
            Avanti("CIV_RIASSUNZIONE_354", "Riassunzione davanti al primo giudice dopo la rimessione", "RIASSUNZIONE (RIMESSIONE AL PRIMO GIUDICE)",
                "riassunzione_354", 3, Unita.Mesi, TipoEvento.Notificazione, "data della notificazione della sentenza d'appello", [
                    F("C.p.c., art. 354, comma 2",
                        "Nei casi di rimessione al primo giudice, le parti devono riassumere il processo nel termine perentorio di tre mesi dalla notificazione della sentenza.", Cpc, "354")],
                "Il ricorso per cassazione interrompe il termine.", null),
            Avanti("CIV_RIASSUNZIONE_367", "Riassunzione dopo il regolamento di giurisdizione", "RIASSUNZIONE (GIURISDIZIONE)",
                "riassunzione_367", 6, Unita.Mesi, TipoEvento.Comunicazione, "data della comunicazione della sentenza della Corte di cassazione", [
                    F("C.p.c., art. 367, comma 2",
                        "Se la corte di cassazione dichiara la giurisdizione del giudice ordinario, le parti debbono riassumere il processo entro il termine perentorio di sei mesi dalla comunicazione della sentenza", Cpc, "367")],
                "Evento: comunicazione della sentenza della Cassazione.", null),
            Avanti("CIV_INTEGRAZIONE_CASSAZIONE", "Deposito dell'atto di integrazione del contraddittorio in Cassazione",
                "DEPOSITO INTEGRAZIONE CONTRADDITTORIO", "integrazione_371bis", 20, Unita.GiorniCalendario, TipoEvento.Altro,
                "data di scadenza del termine assegnato dalla Corte per l'integrazione", [
                    F("C.p.c., art. 371-bis",
                        "il ricorso notificato, contenente nell'intestazione le parole " +
                        "\"atto di integrazione del contradditorio\", deve essere depositato ..., a pena " +
                        "di improcedibilita', entro venti giorni dalla scadenza del termine assegnato", Cpc, "371bis")],
                "Evento: la scadenza del termine assegnato per notificare (non la notifica).", null),
            Ritroso("CIV_DOCUMENTI_CASSAZIONE", "Deposito di documenti sull'ammissibilita' in Cassazione",
                "DOCUMENTI CASSAZIONE (ART. 372)", "documenti_372", 15, false, [
                    F("C.p.c., art. 372, comma 2",
                        "Il deposito dei documenti relativi all'ammissibilita' puo' avvenire indipendentemente da quello " +
                        "del ricorso e del controricorso, fino a quindici giorni prima dell'udienza o " +
                        "dell'adunanza in camera di consiglio", Cpc, "372")],
                "Udienza = udienza pubblica o adunanza in camera di consiglio.", false),
            Ritroso("CIV_ISTANZA_SEZIONI_UNITE", "Istanza di rimessione alle Sezioni unite", "ISTANZA SEZIONI UNITE",
                "istanza_376", 15, false, [
                    F("C.p.c., art. 376, comma 2",
                        "La parte, che ritiene di competenza delle sezioni unite un ricorso assegnato a una sezione semplice, puo' proporre al primo presidente istanza di rimessione alle sezioni unite, fino a quindici giorni prima dell'udienza o dell'adunanza.", Cpc, "376")],
                "Udienza = udienza pubblica o adunanza in camera di consiglio.", false),
            Assegnato("CIV_OSSERVAZIONI_384", "Osservazioni sulla questione rilevata d'ufficio in Cassazione (art. 384)",
                "OSSERVAZIONI 384 CASSAZIONE", "osservazioni_384", 60, [
                    F("C.p.c., art. 384, comma 3",
                        "Se ritiene di porre a fondamento della sua decisione una questione rilevata d'ufficio, la Corte riserva la decisione, assegnando con ordinanza al pubblico ministero e alle parti un termine non inferiore a venti e non superiore a sessanta giorni dalla comunicazione per il deposito ... di osservazioni sulla medesima questione.", Cpc, "384")],
                "data della comunicazione dell'ordinanza della Corte", TipoEvento.Comunicazione, Direzione.Avanti, false),
            Avanti("CIV_UDIENZA_DOPO_ESTINZIONE_CASS", "Richiesta di udienza contro il decreto di estinzione in Cassazione",
                "RICHIESTA UDIENZA (DECRETO 391)", "udienza_391", 10, Unita.GiorniCalendario, TipoEvento.Comunicazione,
                "data della comunicazione del decreto presidenziale", [
                    F("C.p.c., art. 391, comma 4",
                        "Il decreto ha efficacia di titolo esecutivo se nessuna delle parti chiede la " +
                        "fissazione dell'udienza nel termine di dieci giorni dalla comunicazione.", Cpc, "391")],
                "Riguarda il decreto che dichiara l'estinzione (rinuncia).", null),
            Avanti("CIV_REVOCAZIONE_CASSAZIONE", "Revocazione dei provvedimenti della Cassazione (termine breve)",
                "REVOCAZIONE CASSAZIONE", "revocazione_391bis", 60, Unita.GiorniCalendario,
                TipoEvento.Notificazione, "data della notificazione del provvedimento della Cassazione", [
                    F("C.p.c., art. 391-bis, comma 3",
                        "La revocazione puo' essere chiesta entro il termine perentorio di sessanta giorni " +
                        "dalla notificazione ovvero di sei mesi dalla pubblicazione del provvedimento.", Cpc, "391bis")],
                "Senza notificazione: sei mesi dalla pubblicazione (regola distinta).", null),
            Avanti("CIV_REVOCAZIONE_CASSAZIONE_LUNGO", "Revocazione dei provvedimenti della Cassazione (termine lungo)",
                "REVOCAZIONE CASSAZIONE (TERMINE LUNGO)", "revocazione_391bis_lungo", 6, Unita.Mesi,
                TipoEvento.Pubblicazione, "data di pubblicazione del provvedimento della Cassazione", [
                    F("C.p.c., art. 391-bis, comma 3",
                        "La revocazione puo' essere chiesta entro il termine perentorio di sessanta giorni " +
                        "dalla notificazione ovvero di sei mesi dalla pubblicazione del provvedimento.", Cpc, "391bis")],
                "Solo se il provvedimento non e' stato notificato.", null),
            Avanti("CIV_RIASSUNZIONE_RINVIO", "Riassunzione davanti al giudice di rinvio", "RIASSUNZIONE GIUDIZIO DI RINVIO",
                "riassunzione_392", 3, Unita.Mesi, TipoEvento.Pubblicazione, "data di pubblicazione della sentenza della Corte di cassazione", [
                    F("C.p.c., art. 392, comma 1",
                        "La riassunzione della causa davanti al giudice di rinvio puo' essere fatta da " +
                        "ciascuna delle parti non oltre tre mesi dalla pubblicazione della sentenza della corte di cassazione.", Cpc, "392")],
                "La citazione in riassunzione si notifica personalmente (art. 392, comma 2).", null),
            // Appello del lavoro con notificazione all'estero: sospensione feriale esclusa
            Avanti("CIV_LAV_APPELLO_ESTERO", "Appello nel rito del lavoro (notificazione all'estero)", "APPELLO LAVORO (ESTERO)",
                "lav_appello_estero", 40, Unita.GiorniCalendario, TipoEvento.Notificazione,
                "data della notificazione della sentenza all'estero", [
                    F("C.p.c., art. 434, comma 2",
                        "Il ricorso deve essere depositato ... entro trenta giorni dalla notificazione della " +
                        "sentenza, oppure entro quaranta giorni nel caso in cui la notificazione abbia dovuto " +
                        "effettuarsi allo estero", Cpc, "434"),
                    EsclusioniFeriali],
                "Solo se la notificazione della sentenza e' avvenuta all'estero.", null, ApplicabilitaSospensione.Esclusa),
            Avanti("CIV_LAV_APPELLO_NOTIFICA", "Notifica del ricorso in appello e del decreto (lavoro)",
                "NOTIFICA APPELLO LAVORO", "lav_appello_notifica", 10, Unita.GiorniCalendario,
                TipoEvento.Deposito, "data del deposito del decreto di fissazione dell'udienza", [
                    F("C.p.c., art. 435, comma 2",
                        "L'appellante, nei dieci giorni successivi al deposito del decreto, provvede alla " +
                        "notifica del ricorso e del decreto all'appellato.", Cpc, "435"),
                    EsclusioniFeriali],
                "Natura del termine (perentorio o ordinatorio): verificare gli orientamenti giurisprudenziali; va " +
                "comunque rispettato il termine a comparire.", null, ApplicabilitaSospensione.Esclusa),
            Ritroso("CIV_LAV_APPELLO_COMPARIRE", "Termine a comparire nell'appello del lavoro",
                "TERMINE A COMPARIRE APPELLO LAVORO", "lav_appello_comparire", 25, false, [
                    F("C.p.c., art. 435, comma 3",
                        "Tra la data di notificazione all'appellato e quella dell'udienza di discussione " +
                        "deve intercorrere un termine non minore di venticinque giorni.", Cpc, "435"),
                    EsclusioniFeriali],
                "Estero: sessanta giorni (art. 435, comma 4). La data e' l'ultimo giorno utile per notificare.",
                false, ApplicabilitaSospensione.Esclusa),
            Avanti("CIV_ATP_CONTESTAZIONE", "Contestazione delle conclusioni del CTU nell'ATP previdenziale",
                "CONTESTAZIONE ATP (445-BIS)", "atp_445bis", 30, Unita.GiorniCalendario, TipoEvento.Comunicazione,
                "data della comunicazione del deposito della consulenza", [
                    F("C.p.c., art. 445-bis, comma 4",
                        "Queste ultime, entro il termine perentorio di trenta giorni dalla comunicazione, se " +
                        "intendono contestare le conclusioni del consulente tecnico dell'ufficio, devono " +
                        "depositare la relativa dichiarazione.", Cpc, "445bis"),
                    EsclusioniFeriali],
                "Dopo la dichiarazione di dissenso il ricorso introduttivo va depositato entro trenta giorni (art. 445-bis, comma 6): verificare sul testo.",
                null, ApplicabilitaSospensione.Esclusa),
            // Persone, minorenni e famiglie
            Ritroso("CIV_FAM_NOTIFICA", "Notifica del ricorso e del decreto (famiglia, art. 473-bis.14)", "NOTIFICA RICORSO FAMIGLIA",
                "fam_notifica", 60, true, [
                    F("C.p.c., art. 473-bis.14, comma 5",
                        "Il ricorso e il decreto di fissazione dell'udienza sono notificati al convenuto a " +
                        "cura dell'attore. Tra la notifica del ricorso e la data dell'udienza deve " +
                        "intercorrere un termine non inferiore a sessanta giorni liberi.", Cpc, "473bis.14")],
                "Estero: novanta giorni; con urgenza il giudice puo' abbreviare fino alla meta'. La data e' " +
                "l'ultimo giorno utile per notificare.", true),
            Avanti("CIV_FAM_RECLAMO", "Reclamo contro i provvedimenti temporanei e urgenti (famiglia)",
                "RECLAMO 473-BIS.24", "fam_reclamo", 10, Unita.GiorniCalendario, TipoEvento.Comunicazione,
                "data della pronuncia in udienza o della comunicazione (o notificazione, se anteriore)", [
                    F("C.p.c., art. 473-bis.24, comma 2",
                        "Il reclamo deve essere proposto entro il termine perentorio di dieci giorni dalla " +
                        "pronuncia del provvedimento in udienza ovvero dalla comunicazione, o dalla " +
                        "notificazione se anteriore.", Cpc, "473bis.24")],
                "Reclamo alla corte d'appello, nei casi del primo comma.", regimeDal: Cartabia),
            Assegnato("CIV_FAM_CONCLUSIONI", "Note di precisazione delle conclusioni (famiglia, art. 473-bis.28)",
                "PRECISAZIONE CONCLUSIONI FAMIGLIA", "fam_conclusioni", 60, [
                    F("C.p.c., art. 473-bis.28, lett. a)",
                        "a) un termine non superiore a sessanta giorni prima dell'udienza per il deposito " +
                        "di note scritte di precisazione delle conclusioni", Cpc, "473bis.28")],
                "data dell'udienza di rimessione della causa in decisione", TipoEvento.Udienza, Direzione.Indietro),
            Assegnato("CIV_FAM_CONCLUSIONALI", "Comparse conclusionali (famiglia, art. 473-bis.28)",
                "COMPARSA CONCLUSIONALE FAMIGLIA", "fam_conclusionale", 30, [
                    F("C.p.c., art. 473-bis.28, lett. b)",
                        "b) un termine non superiore a trenta giorni prima dell'udienza per il deposito " +
                        "delle comparse conclusionali", Cpc, "473bis.28")],
                "data dell'udienza di rimessione della causa in decisione", TipoEvento.Udienza, Direzione.Indietro),
            Assegnato("CIV_FAM_REPLICHE", "Memorie di replica (famiglia, art. 473-bis.28)",
                "MEMORIA DI REPLICA FAMIGLIA", "fam_replica", 15, [
                    F("C.p.c., art. 473-bis.28, lett. c)",
                        "c) un termine non superiore a quindici giorni prima della stessa udienza per il " +
                        "deposito delle memorie di replica", Cpc, "473bis.28")],
                "data dell'udienza di rimessione della causa in decisione", TipoEvento.Udienza, Direzione.Indietro),
            // Appello in materia di persone, minorenni e famiglie (art. 473-bis.31 e 473-bis.32)
            Ritroso("CIV_FAM_APPELLO_COMPARIRE", "Termine a comparire nell'appello in materia di famiglia",
                "TERMINE A COMPARIRE APPELLO FAMIGLIA", "fam_appello_comparire", 90, false, [
                    F("C.p.c., art. 473-bis.31, comma 2",
                        "Tra la data di notificazione all'appellato e quella dell'udienza deve intercorrere un " +
                        "termine non minore di novanta giorni.", Cpc, "473bis.31")],
                "Estero: centocinquanta giorni. La data e' l'ultimo giorno utile per notificare; il termine " +
                "per notificare lo fissa anche il decreto del presidente.", true),
            Ritroso("CIV_FAM_COSTITUZIONE_APPELLATO", "Costituzione dell'appellato (famiglia, art. 473-bis.32)",
                "COSTITUZIONE APPELLATO FAMIGLIA", "fam_costituzione_appellato", 30, false, [
                    F("C.p.c., art. 473-bis.32, comma 1",
                        "L'appellato deve costituirsi almeno trenta giorni prima dell'udienza, mediante " +
                        "deposito della comparsa di costituzione, nella quale deve esporre le sue difese in " +
                        "modo chiaro e specifico.", Cpc, "473bis.32")],
                "Nella stessa comparsa l'eventuale appello incidentale, a pena di decadenza.", true),
            Ritroso("CIV_FAM_REPLICA_APPELLANTE", "Memoria di replica dell'appellante (famiglia)",
                "REPLICA APPELLANTE FAMIGLIA", "fam_replica_appellante", 20, false, [
                    F("C.p.c., art. 473-bis.32, comma 3",
                        "L'appellante puo' depositare una memoria di replica entro il termine perentorio di " +
                        "venti giorni prima dell'udienza", Cpc, "473bis.32")],
                "Udienza = udienza di comparizione e trattazione in appello.", true),
            Ritroso("CIV_FAM_REPLICA_APPELLATO", "Memoria di replica dell'appellato (famiglia)",
                "REPLICA APPELLATO FAMIGLIA", "fam_replica_appellato", 10, false, [
                    F("C.p.c., art. 473-bis.32, comma 3",
                        "e l'appellato puo' a sua volta replicare con memoria da depositare entro il termine " +
                        "perentorio di dieci giorni prima", Cpc, "473bis.32")],
                "Udienza = udienza di comparizione e trattazione in appello.", true),
            // Esecuzioni: precetti, pignoramenti, opposizioni, vendite
            Avanti("CIV_PRECETTO_EREDI", "Precetto agli eredi: non prima di dieci giorni dalla notifica del titolo",
                "PRECETTO AGLI EREDI (DA)", "precetto_eredi", 10, Unita.GiorniCalendario, TipoEvento.Notificazione,
                "data della notificazione del titolo esecutivo agli eredi", [
                    F("C.p.c., art. 477, comma 1",
                        "Il titolo esecutivo contro il defunto ha efficacia contro gli eredi, ma si puo' loro " +
                        "notificare il precetto soltanto dopo dieci giorni dalla notificazione del titolo.", Cpc, "477")],
                "Termine dilatorio: la data e' il giorno da cui si puo' notificare il precetto, non una scadenza.", null),
            Avanti("CIV_INIZIO_ESECUZIONE", "Inizio dell'esecuzione: non prima di dieci giorni dal precetto",
                "INIZIO ESECUZIONE (DA)", "inizio_esecuzione", 10, Unita.GiorniCalendario, TipoEvento.Notificazione,
                "data della notificazione del precetto", [
                    F("C.p.c., art. 482",
                        "Non si puo' iniziare l'esecuzione forzata prima che sia decorso il termine indicato " +
                        "nel precetto e in ogni caso non prima che siano decorsi dieci giorni dalla " +
                        "notificazione di esso", Cpc, "482")],
                "Termine dilatorio: se il precetto indica un termine piu' lungo vale quello; salva l'autorizzazione " +
                "all'esecuzione immediata.", null),
            Avanti("CIV_AVVISO_CREDITORI_ISCRITTI", "Avviso ai creditori iscritti", "AVVISO CREDITORI ISCRITTI (498)",
                "avviso_498", 5, Unita.GiorniCalendario, TipoEvento.Altro, "data del pignoramento", [
                    F("C.p.c., art. 498, comma 2",
                        "A tal fine e' notificato a ciascuno di essi, a cura del creditore pignorante ed " +
                        "entro cinque giorni dal pignoramento, un avviso contenente l'indicazione del " +
                        "creditore pignorante, del credito per il quale si procede, del titolo e delle cose pignorate.", Cpc, "498")],
                "Senza la prova della notificazione il giudice non provvede sull'istanza di vendita.", null),
            Avanti("CIV_NOTIFICA_INTERVENTO", "Notifica del ricorso per intervento senza titolo",
                "NOTIFICA INTERVENTO (499)", "notifica_intervento", 10, Unita.GiorniCalendario, TipoEvento.Deposito,
                "data del deposito del ricorso per intervento", [
                    F("C.p.c., art. 499, comma 3",
                        "Il creditore privo di titolo esecutivo che interviene nell'esecuzione deve notificare " +
                        "al debitore, entro i dieci giorni successivi al deposito, copia del ricorso",
                        Cpc, "499")],
                "Solo per il creditore privo di titolo esecutivo.", null),
            Ritroso("CIV_ATTO_CREDITO_569", "Deposito dell'atto con il residuo credito (art. 569)",
                "ATTO RESIDUO CREDITO (569)", "credito_569", 30, false, [
                    F("C.p.c., art. 569, comma 2",
                        "non oltre trenta giorni prima dell'udienza, il creditore pignorante e i creditori " +
                        "gia' intervenuti ai sensi dell'articolo 499 depositano un atto, sottoscritto " +
                        "personalmente dal creditore e previamente notificato al debitore esecutato, nel " +
                        "quale e' indicato l'ammontare del residuo credito per cui si procede", Cpc, "569")],
                "Udienza = udienza dell'art. 569 per l'autorizzazione della vendita. In mancanza il credito resta " +
                "fissato nell'importo del precetto o dell'intervento.", false),
            Ritroso("CIV_NOTE_PERIZIA", "Note alla relazione di stima (invio al perito)", "NOTE ALLA PERIZIA (173-BIS)",
                "note_perizia", 15, false, [
                    F("Disp. att. c.p.c., art. 173-bis, ultimo comma",
                        "Le parti possono depositare all'udienza note alla relazione purche' abbiano provveduto, " +
                        "almeno quindici giorni prima, ad inviare le predette note al perito",
                        DispAtt, "173bis")],
                "Udienza = udienza dell'art. 569.", false),
            Ritroso("CIV_ISTANZA_ASSEGNAZIONE", "Istanza di assegnazione per il caso di vendita non riuscita",
                "ISTANZA DI ASSEGNAZIONE (588)", "assegnazione_588", 10, false, [
                    F("C.p.c., art. 588",
                        "Ogni creditore, nel termine di dieci giorni prima della data dell'udienza fissata per la vendita, " +
                        "puo' presentare istanza di assegnazione, per se' o a favore di un terzo, a norma dell'articolo 589 " +
                        "per il caso in cui la vendita non abbia luogo", Cpc, "588")],
                "Udienza = data fissata per la vendita.", false),
            Avanti("CIV_RECLAMO_DELEGATO", "Reclamo contro gli atti del professionista delegato", "RECLAMO ATTI DEL DELEGATO (591-TER)",
                "reclamo_591ter", 20, Unita.GiorniCalendario, TipoEvento.Altro, "data del compimento dell'atto o della sua conoscenza", [
                    F("C.p.c., art. 591-ter, comma 2",
                        "Avverso gli atti del professionista delegato e' ammesso reclamo delle parti e degli interessati, " +
                        "da proporre con ricorso al giudice dell'esecuzione nel termine perentorio di venti giorni dal compimento " +
                        "dell'atto o dalla sua conoscenza.", Cpc, "591ter")],
                "Stesso termine per gli atti del commissionario (art. 534-ter).", null),
            Avanti("CIV_RIASSUNZIONE_ESECUZIONE", "Riassunzione del processo esecutivo sospeso", "RIASSUNZIONE ESECUZIONE (627)",
                "riassunzione_627", 6, Unita.Mesi, TipoEvento.Altro,
                "data del passaggio in giudicato della sentenza di primo grado o della comunicazione della sentenza d'appello che rigetta l'opposizione", [
                    F("C.p.c., art. 627",
                        "Il processo esecutivo deve essere riassunto con ricorso nel termine perentorio fissato dal giudice dell'esecuzione e, " +
                        "in ogni caso, non piu' tardi di sei mesi dal passaggio in giudicato della sentenza di primo grado o dalla comunicazione " +
                        "della sentenza d'appello che rigetta l'opposizione", Cpc, "627")],
                "Se il giudice dell'esecuzione ha fissato un termine piu' breve vale quello.", null),
            Avanti("CIV_NOTIFICA_DECRETO_INGIUNTIVO", "Notifica del decreto ingiuntivo (Italia)",
                "NOTIFICA DECRETO INGIUNTIVO", "notifica_di", 60, Unita.GiorniCalendario, TipoEvento.Deposito,
                "data di pronuncia (deposito) del decreto ingiuntivo", [
                    F("C.p.c., art. 644",
                        "Il decreto d'ingiunzione diventa inefficace qualora la notificazione non sia eseguita " +
                        "nel termine di sessanta giorni dalla pronuncia, se deve avvenire nel territorio del Regno " +
                        "escluse le province libiche, e di novanta giorni negli altri casi", Cpc, "644")],
                "Estero: novanta giorni (regola distinta). Termine perentorio: decreto inefficace se non notificato.", null),
            Avanti("CIV_NOTIFICA_DECRETO_INGIUNTIVO_ESTERO", "Notifica del decreto ingiuntivo (estero)",
                "NOTIFICA DECRETO INGIUNTIVO (ESTERO)", "notifica_di_estero", 90, Unita.GiorniCalendario, TipoEvento.Deposito,
                "data di pronuncia (deposito) del decreto ingiuntivo", [
                    F("C.p.c., art. 644",
                        "Il decreto d'ingiunzione diventa inefficace qualora la notificazione non sia eseguita " +
                        "nel termine di sessanta giorni dalla pronuncia, se deve avvenire nel territorio del Regno " +
                        "escluse le province libiche, e di novanta giorni negli altri casi", Cpc, "644")],
                "Solo se la notificazione deve avvenire all'estero.", null),
            Avanti("CIV_OPPOSIZIONE_TARDIVA_DI", "Opposizione tardiva al decreto ingiuntivo", "OPPOSIZIONE TARDIVA (650)",
                "opposizione_650", 10, Unita.GiorniCalendario, TipoEvento.Altro, "data del primo atto di esecuzione", [
                    F("C.p.c., art. 650, comma 3",
                        "L'opposizione non e' piu' ammessa decorsi dieci giorni dal primo atto di esecuzione", Cpc, "650")],
                "Solo nei casi dell'art. 650, comma 1 (irregolarita' della notificazione, caso fortuito, forza maggiore).", null),
            Ritroso("CIV_SFRATTO_COMPARIRE", "Termine a comparire nella convalida di sfratto", "TERMINE A COMPARIRE SFRATTO",
                "sfratto_comparire", 20, true, [
                    F("C.p.c., art. 660, comma 4",
                        "Tra il giorno della notificazione dell'intimazione e quello dell'udienza debbono " +
                        "intercorrere termini liberi non minori di venti giorni.", Cpc, "660"),
                    EsclusioniFeriali],
                "Il giudice puo' abbreviare fino alla meta' (art. 660, comma 5). La data e' l'ultimo giorno utile per notificare.",
                false, ApplicabilitaSospensione.Esclusa),
            Avanti("CIV_OPPOSIZIONE_DOPO_CONVALIDA", "Opposizione dopo la convalida di sfratto", "OPPOSIZIONE DOPO CONVALIDA (668)",
                "opposizione_668", 10, Unita.GiorniCalendario, TipoEvento.Altro, "data dell'esecuzione", [
                    F("C.p.c., art. 668, comma 2",
                        "Se sono decorsi dieci giorni dall'esecuzione, l'opposizione non e' piu' ammessa", Cpc, "668"),
                    EsclusioniFeriali],
                "Solo per la convalida in assenza dell'intimato (art. 668, comma 1).",
                null, ApplicabilitaSospensione.Esclusa),
            // Procedimento cautelare uniforme
            Assegnato("CIV_NOTIFICA_CAUTELARE_INAUDITA", "Notifica del ricorso e del decreto cautelare inaudita altera parte",
                "NOTIFICA DECRETO CAUTELARE", "notifica_669sexies", 8, [
                    F("C.p.c., art. 669-sexies, comma 2",
                        "In tal caso fissa con lo stesso decreto, l'udienza di comparizione delle parti davanti a se' " +
                        "entro un termine non superiore a quindici giorni, assegnando all'istante un termine perentorio " +
                        "non superiore a otto giorni per la notificazione del ricorso e del decreto.", Cpc, "669sexies"),
                    EsclusioniFeriali],
                "data del decreto", TipoEvento.Deposito, Direzione.Avanti, false,
                ApplicabilitaSospensione.Esclusa),
            Avanti("CIV_ESECUZIONE_SEQUESTRO", "Esecuzione del sequestro", "ESECUZIONE SEQUESTRO (675)",
                "esecuzione_675", 30, Unita.GiorniCalendario, TipoEvento.Deposito,
                "data della pronuncia del provvedimento di sequestro", [
                    F("C.p.c., art. 675",
                        "Il provvedimento che autorizza il sequestro perde efficacia, se non e' eseguito " +
                        "entro il termine di trenta giorni dalla pronuncia", Cpc, "675"),
                    EsclusioniFeriali],
                "Procedimento cautelare: sospensione feriale esclusa.", null, ApplicabilitaSospensione.Esclusa),
            Avanti("CIV_MERITO_POSSESSORIO", "Richiesta di prosecuzione nel merito possessorio",
                "MERITO POSSESSORIO (703)", "merito_703", 60, Unita.GiorniCalendario, TipoEvento.Comunicazione,
                "data della comunicazione del provvedimento sul reclamo (o, in difetto, dell'ordinanza)", [
                    F("C.p.c., art. 703, comma 4",
                        "Se richiesto da una delle parti, entro il termine perentorio di sessanta giorni " +
                        "decorrente dalla comunicazione del provvedimento che ha deciso sul reclamo ovvero, " +
                        "in difetto, del provvedimento di cui al terzo comma, il giudice fissa dinanzi a se' " +
                        "l'udienza per la prosecuzione del giudizio di merito.", Cpc, "703")],
                "I procedimenti possessori non sono tra quelli dell'art. 92 ord. giud.: sospensione feriale " +
                "secondo la casella del fascicolo.", null),
            Avanti("CIV_RECLAMO_ESECUTORIETA_LODO", "Reclamo contro il decreto sull'esecutorieta' del lodo",
                "RECLAMO ESECUTORIETA' LODO", "reclamo_825", 30, Unita.GiorniCalendario, TipoEvento.Comunicazione,
                "data della comunicazione del decreto", [
                    F("C.p.c., art. 825, comma 4",
                        "Contro il decreto che nega o concede l'esecutorieta' del lodo, e' ammesso reclamo " +
                        "mediante ricorso alla corte d'appello, entro trenta giorni dalla comunicazione",
                        Cpc, "825")],
                "Ricorso alla corte d'appello.", null),
            Avanti("CIV_IMPUGNAZIONE_LODO", "Impugnazione del lodo per nullita' (termine breve)", "IMPUGNAZIONE LODO",
                "impugnazione_lodo", 90, Unita.GiorniCalendario, TipoEvento.Notificazione,
                "data della notificazione del lodo", [
                    F("C.p.c., art. 828, comma 1",
                        "L'impugnazione per nullita' si propone, nel termine di novanta giorni dalla " +
                        "notificazione del lodo, davanti alla corte d'appello nel cui distretto e' la sede dell'arbitrato.",
                        Cpc, "828")],
                "Senza notificazione: sei mesi dall'ultima sottoscrizione (regola distinta).", null),
            Avanti("CIV_IMPUGNAZIONE_LODO_LUNGO", "Impugnazione del lodo per nullita' (termine lungo)",
                "IMPUGNAZIONE LODO (TERMINE LUNGO)", "impugnazione_lodo_lungo", 6, Unita.Mesi,
                TipoEvento.Altro, "data dell'ultima sottoscrizione del lodo", [
                    F("C.p.c., art. 828, comma 2",
                        "L'impugnazione non e' piu' proponibile decorsi sei mesi dalla data dell'ultima " +
                        "sottoscrizione.", Cpc, "828")],
                "Vale anche se il lodo e' stato notificato, come limite massimo.", null),
            Ritroso("CIV_INTIMAZIONE_TESTIMONI", "Intimazione ai testimoni", "INTIMAZIONE TESTIMONI",
                "intimazione_testi", 7, false, [
                    F("Disp. att. c.p.c., art. 103, comma 1",
                        "L'intimazione di cui all'articolo 250 del codice deve essere fatta ai testimoni " +
                        "almeno sette giorni prima dell'udienza in cui sono chiamati a comparire.",
                        DispAtt, "103")],
                "Udienza = udienza di assunzione della prova testimoniale. Il giudice puo' ridurre il termine per urgenza.", false),
            Avanti("CIV_FAM_OPPOSIZIONE_ATTUAZIONE", "Opposizione all'ordinanza sull'attuazione dei provvedimenti sui minori",
                "OPPOSIZIONE 473-BIS.38", "fam_opposizione_attuazione", 10, Unita.GiorniCalendario,
                TipoEvento.Comunicazione, "data della pronuncia in udienza o della comunicazione (o notificazione, se anteriore)", [
                    F("C.p.c., art. 473-bis.38",
                        "Avverso l'ordinanza pronunciata dal giudice ai sensi del presente articolo e' possibile proporre " +
                        "opposizione nelle forme dell'articolo 473-bis.12 entro il termine perentorio di dieci giorni dalla " +
                        "pronuncia del provvedimento in udienza o dalla comunicazione o dalla notificazione se anteriore", Cpc, "473bis.38")],
                "Opposizione nelle forme dell'art. 473-bis.12.", regimeDal: Cartabia),
            Assegnato("CIV_NOTIFICA_ORDINE_PROTEZIONE", "Notifica del ricorso e del decreto (ordine di protezione)",
                "NOTIFICA ORDINE DI PROTEZIONE", "notifica_473bis71", 8, [
                    F("C.p.c., art. 473-bis.71",
                        "puo' adottare immediatamente l'ordine di protezione fissando l'udienza di comparizione delle " +
                        "parti davanti a se' entro un termine non superiore a quindici giorni ed assegnando all'istante " +
                        "un termine non superiore a otto giorni per la notificazione del ricorso e del decreto",
                        Cpc, "473bis.71"),
                    EsclusioniFeriali],
                "data del decreto", TipoEvento.Deposito, Direzione.Avanti, true, ApplicabilitaSospensione.Esclusa),
            Avanti("CIV_ESTENSIONE_PIGNORAMENTO", "Estensione del pignoramento da parte dei creditori intervenuti",
                "ESTENSIONE PIGNORAMENTO (499)", "estensione_499", 30, Unita.GiorniCalendario, TipoEvento.Notificazione,
                "data dell'atto o dell'udienza con cui il creditore pignorante ha indicato gli altri beni", [
                    F("C.p.c., art. 499, comma 4",
                        "Se i creditori intervenuti, senza giusto motivo, non estendono il pignoramento " +
                        "ai beni indicati ai sensi del primo periodo entro il termine di trenta giorni, " +
                        "il creditore pignorante ha diritto di essere loro preferito in sede di distribuzione",
                        Cpc, "499")],
                "Riguarda i creditori intervenuti invitati a estendere il pignoramento.", null),
            Avanti("CIV_AZIONE_TITOLO_INTERVENUTO", "Azione per munirsi del titolo (credito disconosciuto)",
                "AZIONE PER IL TITOLO (499)", "titolo_499", 30, Unita.GiorniCalendario, TipoEvento.Udienza,
                "data dell'udienza di verifica dei crediti", [
                    F("C.p.c., art. 499, ultimo comma",
                        "all'accantonamento delle somme che ad essi spetterebbero, sempre che ne facciano " +
                        "istanza e dimostrino di avere proposto, nei trenta giorni successivi all'udienza " +
                        "di cui al presente comma, l'azione necessaria affinche' essi possano munirsi del " +
                        "titolo esecutivo", Cpc, "499")],
                "Per i creditori intervenuti senza titolo il cui credito e' stato disconosciuto.", null),
            Avanti("CIV_ISCRIZIONE_AUTOVEICOLI", "Iscrizione a ruolo del pignoramento di autoveicoli",
                "ISCRIZIONE A RUOLO (521-BIS)", "iscrizione_521bis", 30, Unita.GiorniCalendario, TipoEvento.Comunicazione,
                "data della comunicazione dell'istituto vendite giudiziarie (presa in custodia del bene)", [
                    F("C.p.c., art. 521-bis",
                        "Entro trenta giorni dalla comunicazione di cui al terzo comma, a pena di inefficacia " +
                        "del pignoramento, il creditore iscrive a ruolo il processo presso il tribunale competente",
                        Cpc, "521bis")],
                "Pignoramento di autoveicoli, motoveicoli e rimorchi con trascrizione.", null),
            Avanti("CIV_ISTANZA_VENDITA_AUTOVEICOLI", "Istanza di vendita del veicolo pignorato", "ISTANZA DI VENDITA (521-BIS)",
                "vendita_521bis", 45, Unita.GiorniCalendario, TipoEvento.Deposito,
                "data dell'iscrizione a ruolo del processo esecutivo", [
                    F("C.p.c., art. 521-bis",
                        "In deroga a quanto previsto dall'articolo 497, l'istanza di assegnazione o l'istanza di vendita " +
                        "deve essere depositata entro quarantacinque giorni dalla iscrizione a ruolo del processo esecutivo",
                        Cpc, "521bis")],
                "Deroga all'art. 497.", null),
            Avanti("CIV_NOTIFICA_ASSEGNAZIONE_TERZO", "Notifica al terzo dell'ordinanza di assegnazione",
                "NOTIFICA ASSEGNAZIONE AL TERZO (553)", "notifica_553", 90, Unita.GiorniCalendario, TipoEvento.Comunicazione,
                "data della pronuncia o della comunicazione dell'ordinanza di assegnazione", [
                    F("C.p.c., art. 553",
                        "I crediti assegnati cessano di produrre interessi nei confronti del debitore e del terzo se " +
                        "l'ordinanza di assegnazione non e' notificata al terzo entro novanta giorni dalla sua pronuncia " +
                        "o dalla sua comunicazione", Cpc, "553")],
                "Effetto: cessano gli interessi nei confronti del debitore e del terzo.", null),
            // Vendita diretta (art. 568-bis): istanza del debitore non oltre dieci giorni prima
            // dell'udienza dell'art. 569; istanza e offerta notificate a cura dell'offerente o del debitore
            // almeno cinque giorni prima dell'udienza
            Ritroso("CIV_VENDITA_DIRETTA_ISTANZA", "Istanza del debitore per la vendita diretta", "ISTANZA VENDITA DIRETTA (568-BIS)",
                "vendita_diretta", 10, false, [
                    F("C.p.c., art. 568-bis",
                        "Il debitore, con istanza depositata non oltre dieci giorni prima della udienza prevista dall'articolo 569, " +
                        "primo comma, puo' chiedere al giudice dell'esecuzione di disporre la vendita diretta dell'immobile pignorato",
                        Cpc, "568bis")],
                "Udienza = udienza dell'art. 569.", false),
            Ritroso("CIV_VENDITA_DIRETTA_NOTIFICA", "Notifica dell'istanza e dell'offerta di vendita diretta",
                "NOTIFICA VENDITA DIRETTA (568-BIS)", "vendita_diretta_notifica", 5, false, [
                    F("C.p.c., art. 568-bis",
                        "L'istanza e l'offerta sono notificate a cura dell'offerente o del debitore almeno cinque giorni prima dell'udienza " +
                        "prevista dall'articolo 569", Cpc, "568bis")],
                "Udienza = udienza dell'art. 569.", false),
            // Condominio
            Avanti("CIV_IMPUGNAZIONE_DELIBERA", "Impugnazione della delibera condominiale", "IMPUGNAZIONE DELIBERA CONDOMINIALE",
                "impugnazione_1137", 30, Unita.GiorniCalendario, TipoEvento.Comunicazione,
                "data della deliberazione (dissenzienti e astenuti) o della comunicazione (assenti)", [
                    F("C.c., art. 1137, comma 2",
                        "Contro le deliberazioni contrarie alla legge o al regolamento di condominio ogni " +
                        "condomino assente, dissenziente o astenuto puo' adire l'autorita' giudiziaria " +
                        "chiedendone l'annullamento nel termine perentorio di trenta giorni, che decorre " +
                        "dalla data della deliberazione per i dissenzienti o astenuti e dalla data di " +
                        "comunicazione della deliberazione per gli assenti.", CodCiv, "1137")],
                "Materia soggetta a mediazione obbligatoria (d.lgs. 28/2010, art. 5): verificare l'effetto " +
                "della domanda di mediazione sul termine. Applicabilita' della sospensione feriale da verificare: " +
                "calcolata senza (data piu' prudente).", null, ApplicabilitaSospensione.Esclusa),
            // Successioni
            Avanti("CIV_INVENTARIO_EREDE", "Inventario del chiamato all'eredita' nel possesso dei beni", "INVENTARIO EREDITA' (485 C.C.)",
                "inventario_485", 3, Unita.Mesi, TipoEvento.Altro,
                "data dell'apertura della successione o della notizia della devoluta eredita'", [
                    F("C.c., art. 485, comma 1",
                        "Il chiamato all'eredita', quando a qualsiasi titolo e' nel possesso di beni ereditari, deve fare " +
                        "l'inventario entro tre mesi dal giorno dell'apertura della successione o della notizia della devoluta eredita'.",
                        CodCiv, "485")],
                "Proroga possibile fino a tre mesi (art. 485, comma 1). Termine sostanziale: sospensione feriale esclusa.",
                null, ApplicabilitaSospensione.Esclusa),
            Avanti("CIV_DELIBERAZIONE_EREDITA", "Deliberazione sull'eredita' dopo l'inventario", "ACCETTAZIONE O RINUNZIA (485 C.C.)",
                "deliberazione_485", 40, Unita.GiorniCalendario, TipoEvento.Altro, "data del compimento dell'inventario", [
                    F("C.c., art. 485, comma 2",
                        "Compiuto l'inventario, il chiamato che non abbia ancora fatto la dichiarazione a norma dell'articolo 484 " +
                        "ha un termine di quaranta giorni da quello del compimento dell'inventario medesimo, per deliberare se accetta o rinunzia all'eredita'.",
                        CodCiv, "485")],
                "Termine sostanziale: sospensione feriale esclusa. Per il chiamato non nel possesso vedi art. 487.",
                null, ApplicabilitaSospensione.Esclusa),
            // Lavoro
            Avanti("CIV_IMPUGNAZIONE_RINUNZIE", "Impugnazione di rinunzie e transazioni del lavoratore", "IMPUGNAZIONE RINUNZIE (2113 C.C.)",
                "impugnazione_2113", 6, Unita.Mesi, TipoEvento.Altro, "data di cessazione del rapporto (o della rinunzia o transazione, se successiva)", [
                    F("C.c., art. 2113, comma 3",
                        "L'impugnazione deve essere proposta, a pena di decadenza, entro sei mesi dalla data di cessazione del rapporto o dalla data della " +
                        "rinunzia o della transazione, se queste sono intervenute dopo la cessazione medesima",
                        CodCiv, "2113")],
                "Impugnazione anche stragiudiziale. Sospensione feriale esclusa (termine sostanziale, data piu' prudente).",
                null, ApplicabilitaSospensione.Esclusa),
            Avanti("CIV_IMPUGNAZIONE_LICENZIAMENTO", "Impugnazione stragiudiziale del licenziamento", "IMPUGNAZIONE LICENZIAMENTO",
                "licenziamento_6", 60, Unita.GiorniCalendario, TipoEvento.Comunicazione,
                "data di ricezione della comunicazione scritta del licenziamento (o dei motivi, se successiva)", [
                    F("L. 604/1966, art. 6, comma 1",
                        "Il licenziamento deve essere impugnato a pena di decadenza entro sessanta giorni dalla ricezione della sua comunicazione in forma scritta, " +
                        "ovvero dalla comunicazione, anch' essa in forma scritta, dei motivi, ove non contestuale, con qualsiasi atto scritto, anche extragiudiziale",
                        Licenziamenti, "6")],
                "Termine stragiudiziale: sospensione feriale esclusa.",
                null, ApplicabilitaSospensione.Esclusa),
            Avanti("CIV_RICORSO_LICENZIAMENTO", "Deposito del ricorso dopo l'impugnazione del licenziamento", "RICORSO LICENZIAMENTO (180 GIORNI)",
                "licenziamento_180", 180, Unita.GiorniCalendario, TipoEvento.Altro, "data dell'impugnazione stragiudiziale del licenziamento", [
                    F("L. 604/1966, art. 6, comma 2",
                        "L'impugnazione e' inefficace se non e' seguita, entro il successivo termine di centottanta giorni, dal deposito del ricorso nella " +
                        "cancelleria del tribunale in funzione di giudice del lavoro o dalla comunicazione alla controparte della richiesta di tentativo di " +
                        "conciliazione o arbitrato",
                        Licenziamenti, "6")],
                "Decorrenza (invio o ricezione dell'impugnazione) e sospensione feriale da verificare: calcolata dalla data indicata e senza sospensione (data piu' prudente).",
                null, ApplicabilitaSospensione.Esclusa),
            Avanti("CIV_RICORSO_DOPO_CONCILIAZIONE", "Ricorso dopo il rifiuto o il mancato accordo sulla conciliazione",
                "RICORSO DOPO CONCILIAZIONE (604/1966)", "licenziamento_60", 60, Unita.GiorniCalendario, TipoEvento.Altro, "data del rifiuto o del mancato accordo", [
                    F("L. 604/1966, art. 6, comma 2",
                        "Qualora la conciliazione o l'arbitrato richiesti siano rifiutati o non sia raggiunto l'accordo necessario al relativo espletamento, il " +
                        "ricorso al giudice deve essere depositato a pena di decadenza entro sessanta giorni dal rifiuto o dal mancato accordo.",
                        Licenziamenti, "6"),
                    EsclusioniFeriali],
                "Lavoro: sospensione feriale esclusa.", null, ApplicabilitaSospensione.Esclusa),
            // Locazioni: termine di grazia (art. 55, comma 2, L. 392/1978)
            Assegnato("CIV_TERMINE_GRAZIA", "Sanatoria della morosita': termine di grazia", "TERMINE DI GRAZIA (55 L. 392/1978)",
                "grazia_55", 90, [
                    F("L. 392/1978, art. 55, comma 2",
                        "Ove il pagamento non avvenga in udienza, il giudice, dinanzi a comprovate condizioni " +
                        "di difficolta' del conduttore, puo' assegnare un termine non superiore a giorni " +
                        "novanta. In tal caso rinvia l'udienza a non oltre dieci giorni dalla scadenza del " +
                        "termine assegnato.", Locazioni, "55"),
                    EsclusioniFeriali],
                "data dell'udienza in cui il giudice assegna il termine", TipoEvento.Udienza,
                Direzione.Avanti, false, ApplicabilitaSospensione.Esclusa),
            // Mediazione
            Avanti("CIV_MEDIAZIONE_DURATA", "Durata della mediazione", "FINE MEDIAZIONE (6 MESI)", "mediazione_durata",
                6, Unita.Mesi, TipoEvento.Deposito, "data del deposito della domanda di mediazione", [
                    F("D.Lgs. 28/2010, art. 6",
                        "Il procedimento di mediazione ha una durata di sei mesi, prorogabile dopo la sua " +
                        "instaurazione e prima della sua scadenza ... per periodi di volta in volta non " +
                        "superiori a tre mesi. ... Il termine di durata del procedimento di mediazione non " +
                        "e' soggetto a sospensione feriale.", Mediazione, "6")],
                "Mediazione demandata o rilevata dal giudice: proroga una sola volta di tre mesi.",
                null, ApplicabilitaSospensione.Esclusa),
            Avanti("CIV_MEDIAZIONE_PROPOSTA", "Risposta alla proposta del mediatore", "RISPOSTA PROPOSTA MEDIATORE",
                "mediazione_proposta", 7, Unita.GiorniCalendario, TipoEvento.Comunicazione,
                "data della comunicazione della proposta", [
                    F("D.Lgs. 28/2010, art. 11",
                        "Le parti fanno pervenire al mediatore, per iscritto ed entro sette giorni dalla " +
                        "comunicazione o nel maggior termine indicato dal mediatore, l'accettazione o il " +
                        "rifiuto della proposta.", Mediazione, "11")],
                "Se il mediatore indica un termine maggiore vale quello. Termine stragiudiziale: sospensione " +
                "feriale esclusa.", null, ApplicabilitaSospensione.Esclusa),
            // Negoziazione assistita
            Avanti("CIV_NEGOZIAZIONE_INVITO", "Invito alla negoziazione assistita disposto dal giudice",
                "INVITO NEGOZIAZIONE ASSISTITA", "negoziazione_invito", 15, Unita.GiorniCalendario,
                TipoEvento.Udienza, "data dell'udienza (o della comunicazione) in cui il giudice assegna il termine", [
                    F("D.L. 132/2014, art. 3, comma 1",
                        "Allo stesso modo provvede quando la negoziazione non e' stata esperita, assegnando " +
                        "contestualmente alle parti il termine di quindici giorni per la comunicazione " +
                        "dell'invito.", Negoziazione, "3")],
                "Termine assegnato nel processo.", null),
            Avanti("CIV_NEGOZIAZIONE_RISPOSTA", "Risposta all'invito alla negoziazione assistita", "RISPOSTA INVITO NEGOZIAZIONE",
                "negoziazione_risposta", 30, Unita.GiorniCalendario, TipoEvento.Altro, "data di ricezione dell'invito", [
                    F("D.L. 132/2014, art. 4, comma 1",
                        "L'invito a stipulare la convenzione deve indicare l'oggetto della controversia e " +
                        "contenere l'avvertimento che la mancata risposta all'invito entro trenta giorni dalla " +
                        "ricezione o il suo rifiuto puo' essere valutato dal giudice ai fini delle spese del " +
                        "giudizio", Negoziazione, "4")],
                "Decorso il termine senza adesione la condizione di procedibilita' si considera avverata (art. 3). Termine stragiudiziale: sospensione feriale esclusa.",
                null, ApplicabilitaSospensione.Esclusa),
            Avanti("CIV_NEGOZIAZIONE_PM", "Trasmissione al pubblico ministero dell'accordo di negoziazione (figli)",
                "ACCORDO NEGOZIAZIONE AL P.M.", "negoziazione_pm", 10, Unita.GiorniCalendario, TipoEvento.Altro,
                "data dell'accordo", [
                    F("D.L. 132/2014, art. 6, comma 2",
                        "l'accordo raggiunto a seguito di convenzione di negoziazione assistita deve essere " +
                        "trasmesso entro il termine di dieci giorni al procuratore della Repubblica presso il " +
                        "tribunale competente", Negoziazione, "6")],
                "Con figli minori, incapaci, portatori di handicap grave o non autosufficienti. Sospensione feriale esclusa (data piu' prudente).",
                null, ApplicabilitaSospensione.Esclusa),
            Avanti("CIV_NEGOZIAZIONE_STATO_CIVILE", "Trasmissione all'ufficiale dello stato civile dell'accordo di negoziazione",
                "ACCORDO ALLO STATO CIVILE", "negoziazione_stato_civile", 10, Unita.GiorniCalendario,
                TipoEvento.Comunicazione, "data del nulla osta o dell'autorizzazione del pubblico ministero", [
                    F("D.L. 132/2014, art. 6, comma 3",
                        "L'avvocato della parte e' obbligato a trasmettere, entro il termine di dieci giorni, " +
                        "all'ufficiale dello stato civile del Comune in cui il matrimonio fu iscritto o trascritto, " +
                        "copia, autenticata dallo stesso, dell'accordo munito delle certificazioni di cui " +
                        "all'articolo 5", Negoziazione, "6")],
                "Obbligo dell'avvocato, sanzionato. Decorrenza da verificare; sospensione feriale esclusa (data piu' prudente).",
                null, ApplicabilitaSospensione.Esclusa),
            // Notificazioni a mezzo posta
            Avanti("CIV_COMPIUTA_GIACENZA", "Perfezionamento della notifica a mezzo posta per compiuta giacenza",
                "NOTIFICA PERFEZIONATA (COMPIUTA GIACENZA)", "compiuta_giacenza", 10, Unita.GiorniCalendario,
                TipoEvento.Altro, "data di spedizione della raccomandata di avviso (CAD)", [
                    F("L. 890/1982, art. 8, comma 4",
                        "con l'avvertimento che la notificazione si ha comunque per eseguita trascorsi dieci " +
                        "giorni dalla data di spedizione della lettera raccomandata di cui al periodo precedente", NotificheMezzoPosta, "8")],
                "Se il piego e' ritirato prima, la notificazione si perfeziona alla data del ritiro (art. 8, comma 5). Non e' una scadenza ma la data da cui decorrono i termini.",
                null, ApplicabilitaSospensione.Esclusa),
            // Esecuzioni contro la pubblica amministrazione
            Avanti("CIV_ESECUZIONE_PA", "Esecuzione contro la pubblica amministrazione: non prima di 120 giorni",
                "ESECUZIONE CONTRO LA P.A. (DA)", "esecuzione_pa", 120, Unita.GiorniCalendario,
                TipoEvento.Notificazione, "data della notificazione del titolo esecutivo", [
                    F("D.L. 669/1996, art. 14, comma 1",
                        "completano le procedure per l'esecuzione dei provvedimenti giurisdizionali e dei " +
                        "lodi arbitrali aventi efficacia esecutiva e comportanti l'obbligo di pagamento di " +
                        "somme di danaro entro il termine di centoventi giorni dalla notificazione del titolo esecutivo. " +
                        "Prima di tale termine il creditore non puo' procedere ad esecuzione forzata ne' alla " +
                        "notifica di atto di precetto.", EsecuzionePa, "14")],
                "Termine dilatorio: la data e' il giorno da cui si puo' notificare il precetto. Applicabilita' " +
                "della sospensione feriale secondo la casella del fascicolo.", null),
            // Equa riparazione (legge Pinto)
            Avanti("CIV_PINTO_DOMANDA", "Domanda di equa riparazione (legge Pinto)", "DOMANDA EQUA RIPARAZIONE",
                "pinto_domanda", 6, Unita.Mesi, TipoEvento.Altro,
                "data in cui la decisione che conclude il procedimento e' divenuta definitiva", [
                    F("L. 89/2001, art. 4",
                        "La domanda di riparazione puo' essere proposta, a pena di decadenza, entro sei mesi dal " +
                        "momento in cui la decisione che conclude il procedimento e' divenuta definitiva.", Pinto, "4")],
                "Si puo' proporre anche in pendenza del processo, superato il termine ragionevole.", null),
            Avanti("CIV_PINTO_NOTIFICA", "Notifica del decreto di equa riparazione", "NOTIFICA DECRETO PINTO",
                "pinto_notifica", 30, Unita.GiorniCalendario, TipoEvento.Deposito,
                "data del deposito in cancelleria del decreto", [
                    F("L. 89/2001, art. 5, comma 2",
                        "Il decreto diventa inefficace qualora la notificazione non sia eseguita nel termine di trenta giorni " +
                        "dal deposito in cancelleria del provvedimento e la domanda di equa riparazione non puo' essere piu' proposta.",
                        Pinto, "5")],
                "Termine a pena di inefficacia del decreto.", null),
            Avanti("CIV_PINTO_OPPOSIZIONE", "Opposizione al decreto di equa riparazione", "OPPOSIZIONE DECRETO PINTO",
                "pinto_opposizione", 30, Unita.GiorniCalendario, TipoEvento.Comunicazione,
                "data della comunicazione o della notificazione del decreto", [
                    F("L. 89/2001, art. 5-ter, comma 1",
                        "Contro il decreto che ha deciso sulla domanda di equa riparazione puo' essere proposta opposizione nel " +
                        "termine perentorio di trenta giorni dalla comunicazione del provvedimento ovvero dalla sua notificazione.",
                        Pinto,"5ter")],
                "Evento: comunicazione o notificazione, se anteriore.", null),
            // Riti del D.Lgs. 150/2011
            Avanti("CIV_OPPOSIZIONE_ORDINANZA_INGIUNZIONE", "Opposizione all'ordinanza-ingiunzione", "OPPOSIZIONE ORDINANZA-INGIUNZIONE",
                "opposizione_oi", 30, Unita.GiorniCalendario, TipoEvento.Notificazione, "data della notificazione del provvedimento", [
                    F("D.Lgs. 150/2011, art. 6, comma 6",
                        "Il ricorso e' proposto, a pena di inammissibilita', entro trenta giorni dalla notificazione del provvedimento, ovvero entro sessanta " +
                        "giorni se il ricorrente risiede all'estero",
                        RitiSpeciali, "6")],
                "Ricorrente residente all'estero: sessanta giorni (regola distinta).", null),
            Avanti("CIV_OPPOSIZIONE_ORDINANZA_INGIUNZIONE_ESTERO", "Opposizione all'ordinanza-ingiunzione (ricorrente all'estero)",
                "OPPOSIZIONE ORDINANZA-INGIUNZIONE (ESTERO)", "opposizione_oi_estero", 60, Unita.GiorniCalendario, TipoEvento.Notificazione, "data della notificazione del provvedimento", [
                    F("D.Lgs. 150/2011, art. 6, comma 6",
                        "Il ricorso e' proposto, a pena di inammissibilita', entro trenta giorni dalla notificazione del provvedimento, ovvero entro sessanta " +
                        "giorni se il ricorrente risiede all'estero",
                        RitiSpeciali, "6")],
                "Solo se il ricorrente risiede all'estero.", null),
            Avanti("CIV_OPPOSIZIONE_VERBALE_CDS", "Opposizione al verbale del codice della strada", "OPPOSIZIONE VERBALE C.D.S.",
                "opposizione_cds", 30, Unita.GiorniCalendario, TipoEvento.Notificazione, "data della contestazione della violazione o della notificazione del verbale", [
                    F("D.Lgs. 150/2011, art. 7, comma 3",
                        "Il ricorso e' proposto, a pena di inammissibilita', entro trenta giorni dalla data di contestazione della violazione o di notificazione " +
                        "del verbale di accertamento, ovvero entro sessanta giorni se il ricorrente risiede all'estero",
                        RitiSpeciali,"7")],
                "Ricorrente residente all'estero: sessanta giorni (regola distinta).", null),
            Avanti("CIV_OPPOSIZIONE_VERBALE_CDS_ESTERO", "Opposizione al verbale del codice della strada (ricorrente all'estero)",
                "OPPOSIZIONE VERBALE C.D.S. (ESTERO)", "opposizione_cds_estero", 60, Unita.GiorniCalendario, TipoEvento.Notificazione, "data della contestazione della violazione o della notificazione del verbale", [
                    F("D.Lgs. 150/2011, art. 7, comma 3",
                        "Il ricorso e' proposto, a pena di inammissibilita', entro trenta giorni dalla data di contestazione della violazione o di notificazione " +
                        "del verbale di accertamento, ovvero entro sessanta giorni se il ricorrente risiede all'estero",
                        RitiSpeciali, "7")],
                "Solo se il ricorrente risiede all'estero.", null),
            Avanti("CIV_RICORSO_GARANTE_PRIVACY", "Ricorso contro i provvedimenti del Garante privacy", "RICORSO GARANTE PRIVACY",
                "ricorso_garante", 30, Unita.GiorniCalendario, TipoEvento.Comunicazione, "data della comunicazione del provvedimento", [
                    F("D.Lgs. 150/2011, art. 10, comma 3",
                        "Il ricorso avverso i provvedimenti del Garante per la protezione dei dati personali, ivi compresi quelli " +
                        "emessi a seguito di un reclamo dell'interessato, e' proposto, a pena di inammissibilita', entro trenta giorni dalla data di " +
                        "comunicazione del provvedimento ovvero entro sessanta giorni se il ricorrente risiede all'estero",
                        RitiSpeciali, "10")],
                "Ricorrente residente all'estero: sessanta giorni.", null),
            Avanti("CIV_RIABILITAZIONE_PROTESTATO", "Opposizione in materia di riabilitazione del debitore protestato",
                "OPPOSIZIONE RIABILITAZIONE PROTESTATO", "riabilitazione", 30, Unita.GiorniCalendario,
                TipoEvento.Comunicazione, "data della comunicazione del diniego o della pubblicazione del decreto", [
                    F("D.Lgs. 150/2011, art. 13, comma 3",
                        "Il ricorso e' proposto, a pena di inammissibilita', entro trenta giorni dalla comunicazione del diniego " +
                        "di riabilitazione o dalla pubblicazione del decreto o dell'atto di riabilitazione",
                        RitiSpeciali, "13")],
                "Ricorrente residente all'estero: sessanta giorni.", null),
            Avanti("CIV_ESPULSIONE", "Ricorso contro il decreto di espulsione", "RICORSO ESPULSIONE",
                "espulsione", 20, Unita.GiorniCalendario, TipoEvento.Notificazione, "data della notificazione del provvedimento", [
                    F("D.Lgs. 150/2011, art. 18, comma 2",
                        "Il ricorso e' proposto, a pena di inammissibilita', entro venti giorni dalla notificazione del provvedimento, ovvero entro quaranta " +
                        "giorni se il ricorrente risiede all'estero",
                        RitiSpeciali, "18")],
                "Ricorrente residente all'estero: quaranta giorni.", null),
            Avanti("CIV_OPPOSIZIONE_STIMA", "Opposizione alla stima nelle espropriazioni", "OPPOSIZIONE ALLA STIMA",
                "opposizione_stima", 30, Unita.GiorniCalendario, TipoEvento.Notificazione, "data della notifica del decreto di esproprio o della stima peritale, se successiva", [
                    F("D.Lgs. 150/2011, art. 29, comma 2",
                        "L'opposizione va proposta, a pena di inammissibilita', entro il termine di trenta giorni dalla notifica del decreto di esproprio o dalla " +
                        "notifica della stima peritale, se quest'ultima sia successiva al decreto di esproprio",
                        RitiSpeciali, "29")],
                "Ricorrente residente all'estero: sessanta giorni.", null),
            Avanti("CIV_EFFICACIA_DECISIONI_STRANIERE", "Ricorso contro il decreto sull'efficacia di decisioni straniere", "RICORSO DECISIONI STRANIERE (30-BIS)",
                "decisioni_straniere", 60, Unita.GiorniCalendario, TipoEvento.Comunicazione, "data della comunicazione o della notificazione del decreto", [
                    F("D.Lgs. 150/2011, art. 30-bis",
                        "Contro il decreto pronunciato in camera di consiglio puo' essere promosso ricorso nelle forme del rito semplificato entro 60 giorni " +
                        "dalla comunicazione o dalla notificazione del decreto",
                        RitiSpeciali, "30bis")],
                "Procedimenti previsti dal diritto dell'Unione europea e dalle convenzioni internazionali.", null),
        ]
    };

    /// <summary>Marca la regola come seconda versione, che sostituisce la prima.</summary>
    private static Regola Versione2(Regola r) { r.Versione = 2; r.SostituisceVersione = 1; return r; }

    /// <summary>
    /// Regime temporale: dalla data di iscrizione (procedimenti instaurati dal 01/03/2023) oppure dalla
    /// data dell'evento, con l'eventuale data di vigenza del testo.
    /// </summary>
    private static RegimeTemporale Regime(bool iscrizione, DateOnly? dal)
        => iscrizione
            ? new RegimeTemporale { CampoData = "data_iscrizione", Dal = Cartabia,
                Nota = "Procedimenti instaurati dal 01/03/2023 (art. 35 D.Lgs. 149/2022, come modificato " +
                       "dalla L. 197/2022). La data di iscrizione approssima l'instaurazione: per le cause " +
                       "con citazione notificata prima e iscritta dopo verificare." }
            : new RegimeTemporale { CampoData = "evento.data", Dal = dal,
                Nota = dal is null
                    ? "Testo vigente al 22/10/2026; per eventi lontani nel tempo verificare la versione " +
                      "applicabile."
                    : $"Testo vigente dal {dal:dd/MM/yyyy}." };

    /// <summary>
    /// Shared part of every rule built here: id, titles, agenda name and code, civil jurisdiction,
    /// editorial state DaVerificare and AutomaticaDaUdienza false. So every rule leaves this class
    /// unapproved and not set to fire from a hearing. The suspension source is appended after the
    /// rule's own sources only for SecondoFatto; Esclusa adds nothing. Conditions are copied, with
    /// null becoming empty. QuestioniAperte is a new collection each call: the two common
    /// questions, then the rule's own. Regime, Innesco, Vincolo and CasiProva are left for the
    /// caller to set.
    /// </summary>
    private static Regola Base(string id, string titolo, string nome, string codice, FonteRegola[] fonti,
        string questione, ApplicabilitaSospensione sospensione, Condizione[]? condizioni) => new()
    {
        Id = id, Titolo = titolo, NomeAgenda = nome, Codice = codice, Giurisdizione = Giurisdizione.Civile,
        Stato = StatoEditoriale.DaVerificare, AutomaticaDaUdienza = false,
        // Secondo fatto: si aggiunge la fonte della sospensione feriale.
        Fonti = [.. fonti, .. sospensione == ApplicabilitaSospensione.SecondoFatto ? new[] { Feriale } : []],
        Condizioni = [.. condizioni ?? []],
        QuestioniAperte = [.. QuestioniComuni, questione]
    };

    // A ritroso dalla data dell'udienza: C7 per i giorni liberi, C4-C6 per gli altri.
    private static Regola Ritroso(string id, string titolo, string nome, string codice, int giorni,
        bool liberi, FonteRegola[] fonti, string questione, bool regimeIscrizione,
        ApplicabilitaSospensione sospensione = ApplicabilitaSospensione.SecondoFatto)
    {
        // Backward rules never carry conditions: null is passed here, so Base gives them an empty
        // list. For example, for CIV_COMPARIRE Base returns the article 163-bis source plus the
        // suspension source, because the default is SecondoFatto. Its open questions are the two
        // common ones followed by its own note.
        var r = Base(id, titolo, nome, codice, fonti, questione, sospensione, null);
        // The time regime follows the caller's flag. True ties the rule to the filing date from
        // Cartabia onward; false ties it to the event date with no start date and a note asking to
        // check older events. Ritroso never passes a regimeDal, so its event regime is always the
        // open-ended one. For example, CIV_COSTITUZIONE_CONVENUTO and the 171-ter memories pass
        // true, while CIV_COMPARIRE and the Cassation memories pass false.
        r.Regime = Regime(regimeIscrizione, null);
        // Every backward rule is triggered by a hearing, and the hearing date is the event. Each
        // rule's own question text says which hearing is meant, for example the first hearing
        // under article 183, the hearing under article 569, or the Cassation chamber meeting.
        r.Innesco = new Innesco { TipoEvento = TipoEvento.Udienza, Descrizione = "data dell'udienza (termine a ritroso)" };
        // The constraint counts Quantita days backwards from the hearing, and GiorniLiberi decides
        // whether free days are counted, with neither end day included. No Unita is set here,
        // unlike in Avanti, so the unit is whatever Vincolo carries when none is given. PoliticaId
        // with version 1 ties the constraint to Politica. The suspension field is named only for
        // SecondoFatto, so Esclusa rules such as CIV_LAV_COMPARIRE carry a null CampoSospensione.
        r.Vincolo = new Vincolo
        {
            Tipo = TipoVincolo.TermineRelativo, Quantita = giorni, Direzione = Direzione.Indietro, GiorniLiberi = liberi,
            PoliticaId = PoliticaId, PoliticaVersione = 1,
            Sospensione = sospensione,
            CampoSospensione = sospensione == ApplicabilitaSospensione.SecondoFatto ? CampoSospensione : null
        };
        // Test cases follow the liberi flag. Free days get C7 alone. For a hearing on the 1st of
        // March, the 120 days strictly between run from November through February (30+31+31+28),
        // so the last day is the 31st of October; that is a Saturday, so it moves back to Friday
        // the 30th. Other backward rules get C4, C5 and C6. In C5, 40 days before the 30th of
        // September counts 29 in September, skips August, then takes 11 in July, landing on the
        // 21st.
        r.CasiProva = liberi ? ["C7"] : ["C4", "C5", "C6"];
        // Added after Base, so it is the last open question of every backward rule. Assegnato
        // rules that also count backwards, such as CIV_189_REPLICHE, are built elsewhere and do
        // not get this note. They still share test case C6, which depends on this same moving
        // back: 10 days before the 14th of October lands on a holiday, the 4th. The 3rd is a
        // Sunday and the 2nd a Saturday, so the expected day is Friday the 1st.
        r.QuestioniAperte.Add("Termine a ritroso: se l'ultimo giorno e' sabato o festivo si anticipa al giorno " +
                              "lavorativo precedente (impostazione della politica, da verificare).");
        // Returned without a version mark. Civile wraps CIV_COSTITUZIONE_CONVENUTO in Versione2
        // after this returns, so the version fields are set on the finished rule and Base never
        // sees them.
        return r;
    }

    // In avanti: C1 caso generico, C2 sospensione e sabato a fine termine, C3 caso unita in mesi.
    private static Regola Avanti(string id, string titolo, string nome, string codice, int quantita, Unita unita,
        TipoEvento evento, string descrizioneEvento, FonteRegola[] fonti, string questione, DateOnly? regimeDal,
        ApplicabilitaSospensione sospensione = ApplicabilitaSospensione.SecondoFatto, Condizione[]? condizioni = null)
    {
        // Only forward rules can carry conditions: Avanti passes them to Base, which copies them.
        // In this catalogue only CIV_APPELLO_LUNGO and CIV_CASSAZIONE_LUNGO pass one, a DataDal
        // test on data_iscrizione. That test is how these two rules depend on the filing date,
        // because the regime set below is always event-based.
        var r = Base(id, titolo, nome, codice, fonti, questione, sospensione, condizioni);
        // The regime is always event-based here. When regimeDal is given, it is the date from
        // which the current text applies and it appears in the note. CIV_CONTRORICORSO,
        // CIV_PRESENZA_127BIS and CIV_OPPOSIZIONE_127TER pass one fixed date; CIV_FAM_RECLAMO and
        // CIV_FAM_OPPOSIZIONE_ATTUAZIONE pass Cartabia. All other forward rules pass null and get
        // the open-ended note.
        r.Regime = Regime(false, regimeDal);
        // Unlike in Ritroso, the caller supplies both the trigger type and its description. Most
        // short appeal terms use Notificazione; the six-month long terms use Pubblicazione; Altro
        // is used where the start is a handover, a cessation or an out-of-court act, for example
        // the registration of seizures or the dismissal challenge.
        r.Innesco = new Innesco { TipoEvento = evento, Descrizione = descrizioneEvento };
        // Quantity and unit come from the caller; this catalogue uses only Unita.GiorniCalendario
        // and Unita.Mesi. Direzione and GiorniLiberi are not set here, unlike in Ritroso and
        // Assegnato. CampoSospensione is named only for SecondoFatto, and PoliticaId with version
        // 1 ties the constraint to Politica.
        r.Vincolo = new Vincolo
        {
            Tipo = TipoVincolo.TermineRelativo, Quantita = quantita, Unita = unita,
            PoliticaId = PoliticaId, PoliticaVersione = 1,
            Sospensione = sospensione,
            CampoSospensione = sospensione == ApplicabilitaSospensione.SecondoFatto ? CampoSospensione : null
        };
        // Test cases by unit: months get C3, any other unit gets C1 and C2. In C2, 30 days from
        // the 20th of July count 11 days to the end of July, skip August and add 19 in September;
        // the 19th is a Saturday, so the deadline moves to Monday the 21st. In C3, six months from
        // the 10th of March reach the 10th of September. The 31 August days are then added because
        // MesiAggiungonoSospensione is on, giving the 11th of October, a Sunday, so the result is
        // the 12th.
        r.CasiProva = unita != Unita.Mesi ? ["C1", "C2"] : ["C3"];
        // Returned unmarked. Civile wraps CIV_CONTRORICORSO and CIV_ISTANZA_VENDITA in Versione2
        // after this returns.
        return r;
    }

    // Termine assegnato dal giudice entro l'eventuale massimo di legge
    private static Regola Assegnato(string id, string titolo, string nome, string codice, int? massimo,
        FonteRegola[] fonti, string evento = "data dell'udienza di rimessione della causa in decisione",
        TipoEvento tipo = TipoEvento.Udienza, Direzione direzione = Direzione.Indietro,
        bool regimeIscrizione = true, ApplicabilitaSospensione sospensione = ApplicabilitaSospensione.SecondoFatto)
    {
        // An assigned term has no question of its own; the text is chosen only by whether a legal
        // maximum exists. CIV_APPELLO_NOTE_350BIS is the only rule that passes null, and it gets
        // the first text. Every other Assegnato rule gets the second text, including its mention
        // of articles 352 and 281-quinquies. So in each call, the string after the sources is the
        // trigger description (evento), not a question. CIV_189_CONCLUSIONI passes a text
        // identical to the default.
        var r = Base(id, titolo, nome, codice, fonti,
            massimo is null
                ? "Il giudice assegna il termine senza un massimo di legge: indicare i giorni assegnati nel " +
                  "provvedimento."
                : "Il giudice assegna il termine (\"non superiore a\"): indicare i giorni assegnati nell'ordinanza; " +
                  "il massimo di legge non viene usato da solo. Vale anche per l'appello (art. 352) e per il " +
                  "rito monocratico (art. 281-quinquies).",
            sospensione, null);
        // regimeIscrizione defaults to true, which ties assigned terms to the filing date.
        // CIV_NOTE_101, CIV_OSSERVAZIONI_384, CIV_NOTIFICA_CAUTELARE_INAUDITA and
        // CIV_TERMINE_GRAZIA pass false and get the open-ended event-date regime. No regimeDal is
        // passed for assigned terms.
        r.Regime = Regime(regimeIscrizione, null);
        // The trigger defaults to the hearing of remission for decision, and several rules change
        // it. CIV_NOTE_101 and CIV_OSSERVAZIONI_384 use Comunicazione; the two eight-day
        // notification rules use Deposito. CIV_281DUODECIES_REPLICA uses Altro, because its start
        // is the end of the memory term rather than a hearing.
        r.Innesco = new Innesco { TipoEvento = tipo, Descrizione = evento };
        // TermineDaAssegnare means the number of days comes from the judge's order, not from this
        // rule. Quantita is not set, and DurataMassima only records the legal ceiling (null for
        // CIV_APPELLO_NOTE_350BIS). Direction defaults to backwards from the hearing. The terms
        // under articles 101 and 384, the two 281-duodecies terms, the two eight-day notification
        // terms and the grace term run forwards instead.
        r.Vincolo = new Vincolo
        {
            Tipo = TipoVincolo.TermineDaAssegnare, DurataMassima = massimo, Direzione = direzione,
            PoliticaId = PoliticaId, PoliticaVersione = 1,
            Sospensione = sospensione,
            CampoSospensione = sospensione == ApplicabilitaSospensione.SecondoFatto ? CampoSospensione : null
        };
        // Test cases by direction: any direction other than Indietro gets the forward cases C1 and
        // C2, and Indietro gets C4, C5 and C6. Assigned terms never get C3 or C7, because this
        // constraint sets neither a month unit nor GiorniLiberi.
        r.CasiProva = direzione != Direzione.Indietro ? ["C1", "C2"] : ["C4", "C5", "C6"];
        // Returned unmarked; Civile passes no Assegnato rule to Versione2.
        return r;
    }

    /// <summary>
    /// Builds a new policy object on each call; every constraint built here refers to it by
    /// PoliticaId. Per its Note and cases, it excludes the first day and moves a deadline falling
    /// on a holiday or Saturday to the next working day. Counting is suspended between the
    /// month-day strings 08-01 and 08-31. A month term ends on the same day, or on the month's last
    /// day when that day is missing (from the 31st of January, one month gives the last day of
    /// February), and suspended days are then added. Backward terms landing on a holiday or
    /// Saturday move to the working day before. CasiAttesi holds the seven cases whose ids the
    /// builders put in CasiProva.
    /// </summary>
    public static PoliticaComputo Politica() => new()
    {
        Id = PoliticaId, Titolo = "Computo dei termini nel processo civile",
        EscludeGiornoIniziale = true, ProrogaFestivo = true, ProrogaSabato = true,
        SospensioneDal = "08-01", SospensioneAl = "08-31", Mesi = PoliticaMesi.StessoGiornoOUltimoDelMese,
        MesiAggiungonoSospensione = true, ARitroso = true, FestivoARitroso = FestivoARitroso.Anticipa,
        SabatoARitroso = true, CalendarioId = CatalogoIniziale.CalendarioId, CalendarioVersione = 1,
        Note = "Art. 155 c.p.c.: \"Nel computo dei termini a giorni o ad ore, si escludono il giorno o l'ora "
             + "iniziali. Per il computo dei termini a mesi o ad anni, si osserva il calendario comune. I giorni "
             + "festivi si computano nel termine. Se il giorno di scadenza e' festivo, la scadenza e' prorogata "
             + "di diritto al primo giorno seguente non festivo. La proroga prevista dal quarto comma si applica "
             + "altresi' ai termini per il compimento degli atti processuali svolti fuori dell'udienza che "
             + "scadono nella giornata del sabato.\" Sospensione feriale L. 742/1969, art. 1 (1-31 agosto), "
             + "anche per i termini a ritroso (orientamento da verificare). Termini a ritroso che cadono in "
             + "sabato o festivo: anticipati al giorno lavorativo precedente (orientamento da verificare). "
             + "Termini a mesi: stesso giorno del mese di arrivo (ultimo del mese se manca) piu' i giorni di "
             + "sospensione caduti nel periodo (prassi, da verificare).",
        CasiAttesi =
        [
            new CasoAtteso { Id = "C1", Evento = new(2026, 6, 15), Quantita = 30, Sospensione = true,
                Atteso = new(2026, 7, 15), Nota = "30 giorni senza agosto" },
            new CasoAtteso { Id = "C2", Evento = new(2026, 7, 20), Quantita = 30, Sospensione = true,
                Atteso = new(2026, 9, 21), Nota = "11 giorni a luglio, agosto sospeso, 19/09 sabato -> lunedi' 21/09" },
            new CasoAtteso { Id = "C3", Evento = new(2026, 3, 10), Quantita = 6, Unita = Unita.Mesi, Sospensione = true,
                Atteso = new(2026, 10, 12), Nota = "10/09 + 31 giorni = 11/10 domenica -> 12/10" },
            new CasoAtteso { Id = "C4", Evento = new(2026, 11, 20), Quantita = 70, Direzione = Direzione.Indietro,
                Sospensione = true, Atteso = new(2026, 9, 11), Nota = "70 giorni prima, senza agosto" },
            new CasoAtteso { Id = "C5", Evento = new(2026, 9, 30), Quantita = 40, Direzione = Direzione.Indietro,
                Sospensione = true, Atteso = new(2026, 7, 21), Nota = "29 giorni a settembre, agosto sospeso, 11 a luglio" },
            new CasoAtteso { Id = "C6", Evento = new(2027, 10, 14), Quantita = 10, Direzione = Direzione.Indietro,
                Sospensione = true, Atteso = new(2027, 10, 1), Nota = "04/10/2027 festivo: anticipo; 03/10 domenica, 02/10 sabato -> venerdi' 01/10" },
            new CasoAtteso { Id = "C7", Evento = new(2027, 3, 1), Quantita = 120, Direzione = Direzione.Indietro,
                GiorniLiberi = true, Sospensione = false, Atteso = new(2026, 10, 30),
                Nota = "120 giorni liberi: 31/10/2026 sabato -> venerdi' 30/10" }
        ]
    };

    /// <summary>
    /// F stamps every source with this consultation day. The same
    /// day is also written out by hand in Nir's address, in Preparazione and in the note built by
    /// Regime, so all of them change together.
    /// </summary>
    private static readonly DateOnly Consultazione = new(2026, 10, 22);

    /// <summary>
    /// Start of the filing-date regime. Regime uses it as Dal whenever a rule asks for the
    /// iscrizione regime, and Avanti receives it as regimeDal for the family complaint and
    /// opposition rules. Regime's note writes the same date out as text, so changing this field
    /// alone would leave that note stating the old date.
    /// </summary>
    private static readonly DateOnly Cartabia = new(2023, 3, 1);

    /// <summary>
    /// A new instance on each use. Base appends it to the sources of every rule built with
    /// SecondoFatto, so each rule owns its copy and Approva stamps only the catalogue it approves.
    /// The act identifier is written inline here and in EsclusioniFeriali rather than as a
    /// constant with the others.
    /// </summary>
    private static FonteRegola Feriale => F(
        "L. 742/1969, art. 1, comma 1",
        "Il decorso dei termini processuali relativi alle giurisdizioni ordinarie ed a quelle amministrative " +
        "e' sospeso di diritto dal 1 al 31 agosto di ciascun anno, e riprende a decorrere dalla fine del " +
        "periodo di sospensione.", "legge:1969-10-07;742", "1");

    /// <summary>
    /// Also a new instance on each use, but it is never added automatically: rules list it by hand among
    /// their sources. Passing ApplicabilitaSospensione.Esclusa does not add it. Several Esclusa
    /// rules leave it out (condominium, succession, dismissal, mediation, negotiation, postal
    /// notice), so the source list alone does not show whether the suspension is excluded;
    /// Vincolo.Sospensione does.
    /// </summary>
    private static FonteRegola EsclusioniFeriali => F(
        "L. 742/1969, art. 3; R.D. 12/1941, art. 92",
        "In materia civile, l'articolo 1 non si applica alle cause ed ai procedimenti indicati nell'articolo " +
        "92 dell'ordinamento giudiziario (alimenti, procedimenti cautelari, amministrazione di sostegno, " +
        "interdizione, inabilitazione, ordini di protezione, sfratto, opposizione all'esecuzione, fallimenti, " +
        "cause dichiarate urgenti), nonche' alle controversie previste dagli articoli 429 e 459 del codice " +
        "di procedura civile.", "legge:1969-10-07;742", "3");

    /// <summary>
    /// Open questions that Base puts at the start of every rule's list. It is one shared static
    /// array, but Base spreads it into a new collection for each rule, so the Add in Ritroso
    /// changes only that rule's copy. The first entry names the case-file fact in literal text
    /// matching CampoSospensione. Esclusa rules receive it too, even though their constraint never
    /// reads that fact.
    /// </summary>
    private static readonly string[] QuestioniComuni =
    [
        "Sospensione feriale: per le materie dell'art. 92 R.D. 12/1941 e dell'art. 3 L. 742/1969 non si applica (fatto del fascicolo \"sospensione_feriale\" = no).",
        "Natura del termine (perentorio/ordinatorio) non classificata: leggere la fonte."
    ];

    // Termini con scadenze derivate dagli stessi giorni e calcolate di seguito nella compilazione

    public static readonly IReadOnlyList<string[]> Serie = new[]
    {
        new[] { "CIV_MEMORIA_171TER_1", "CIV_MEMORIA_171TER_2", "CIV_MEMORIA_171TER_3" },
        new[] { "CIV_189_CONCLUSIONI", "CIV_189_CONCLUSIONALI", "CIV_189_REPLICHE" },
        new[] { "CIV_FAM_MEMORIA_ATTORE", "CIV_FAM_MEMORIA_CONVENUTO", "CIV_FAM_MEMORIA_ATTORE_2" },
        new[] { "CIV_275BIS_CONCLUSIONI", "CIV_275BIS_NOTE" },
        new[] { "CIV_FAM_CONCLUSIONI", "CIV_FAM_CONCLUSIONALI", "CIV_FAM_REPLICHE" },
        new[] { "CIV_FAM_COSTITUZIONE_APPELLATO", "CIV_FAM_REPLICA_APPELLANTE", "CIV_FAM_REPLICA_APPELLATO" },
    };

    // Chiavi per la ricerca nella rubrica dei riti
    public static readonly IReadOnlyDictionary<string, string> Chiavi =
        new Dictionary<string, string>
        {
            ["CIV_COSTITUZIONE_APPELLATO"] = "appello fissazione udienza prima udienza di trattazione art. 350 349-bis comparsa di risposta appello incidentale",
            ["CIV_189_CONCLUSIONI"] = "appello art. 352 350 udienza di rimessione in decisione precisazione conclusioni corte di appello",
            ["CIV_189_CONCLUSIONALI"] = "appello art. 352 350 udienza di rimessione in decisione comparsa conclusionale corte di appello",
            ["CIV_189_REPLICHE"] = "appello art. 352 350 udienza di rimessione in decisione note di replica corte di appello",
            ["CIV_APPELLO_NOTE_350BIS"] = "appello art. 350 discussione orale 281-sexies corte di appello collegio",
        };
}
