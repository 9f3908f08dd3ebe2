/*
 * Holds the editorial catalog of rules, computation policies and holiday calendars, and drives
 * their lifecycle. Items enter unapproved, become approved only for an actor allowed by
 * `IAutorizzazioni`, and rules become active only after `ControlliAttivazione` finds no problems.
 * Order matters: a policy's calendar must be approved before the policy, and the policy before any
 * rule that uses it is activated. The three lists are the only persisted state.
 * `ConsentiDimostrative` is set on load and decides whether demonstrative items count.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace BririRa.Scadenze;

/// <summary>Catalogo editoriale delle regole, delle politiche e dei calendari.</summary>
public sealed class Catalogo
{
    /// <summary>
    /// Public setters let JSON deserialization fill the lists. Every lookup below is a linear scan
    /// over them.
    /// </summary>
    public List<Regola> Regole { get; set; } = [];
    public List<PoliticaComputo> Politiche { get; set; } = [];
    public List<CalendarioFestivo> Calendari { get; set; } = [];

    /// <summary>Se vero, regole, politiche e calendari dimostrativi sono ammessi; non viene salvato.</summary>
    [JsonIgnore] public bool ConsentiDimostrative { get; init; }

    // ---- Consultazione
    public Regola? Regola(string id, int versione) => Regole.FirstOrDefault(r => r.Id == id && r.Versione == versione);
    /// <summary>
    /// Returns the first active match and, unlike `Attive`, does not filter out demonstrative
    /// rules.
    /// </summary>
    public Regola? RegolaAttiva(string id) => Regole.FirstOrDefault(r => r.Id == id && r.Stato == StatoEditoriale.Attiva);
    /// <summary>
    /// With a version, returns that exact version. Without one, returns the highest: versions 1 and
    /// 3 give 3. If nothing matches, `MaxBy` on the empty sequence yields null.
    /// </summary>
    public PoliticaComputo? Politica(string id, int? versione) => Politiche.Where(p => p.Id == id && (!versione.HasValue || p.Versione == versione)).MaxBy(p => p.Versione);
    public CalendarioFestivo? Calendario(string id, int? versione) => Calendari.Where(c => c.Id == id && (!versione.HasValue || c.Versione == versione)).MaxBy(c => c.Versione);
    /// <summary>
    /// A rule is included only if it is active, in the given jurisdiction, not demonstrative unless
    /// allowed, and matches the trigger event type when one is given.
    /// </summary>
    public IEnumerable<Regola> Attive(Giurisdizione g, TipoEvento? evento = null)
        => Regole.Where(r => r.Stato == StatoEditoriale.Attiva && r.Giurisdizione == g && (ConsentiDimostrative || !r.Dimostrativa)
                                                                                     && (evento == null || r.Innesco.TipoEvento == evento));
    /// <summary>Quante regole ci sono per stato editoriale.</summary>
    public Dictionary<StatoEditoriale, int> Copertura() => Enum.GetValues<StatoEditoriale>()
        .ToDictionary(s => s, s => Regole.Count(r => r.Stato == s && !r.Dimostrativa));

    // ---- Inserimento (bozza o da verificare)
    public Regola Aggiungi(Regola r)
    {
        // Ids must be non-empty and versions start at 1.
        if (r.Id.Length == 0 || r.Versione < 1) throw new ErroreScadenze("Regola senza identificatore o versione.");
        var esistente = Regola(r.Id, r.Versione);
        if (esistente != null)
        {
            // The duplicate check runs before the state checks. Re-importing identical content
            // returns the stored instance even if it is already approved or active, while changed
            // content under the same key is refused.
            if (esistente.ImprontaContenuto != r.ImprontaContenuto)
                throw new ErroreScadenze($"La versione {r.Chiave} esiste gia' con un contenuto diverso: creare una nuova versione.");
            return esistente; // re-import identico: nessuna confusa duplicazione
        }
        // New rules must be drafts or awaiting verification, so approval can happen only through
        // `Approva`.
        if (r.Stato is not (StatoEditoriale.Bozza or StatoEditoriale.DaVerificare))
            throw new ErroreScadenze("Una regola entra nel catalogo solo come bozza o da verificare.");
        if (r.Approvazioni.Count > 0) throw new ErroreScadenze("Le approvazioni si registrano con Approva, non con l'import.");
        Regole.Add(r);
        return r;
    }
    public void AggiungiPolitica(PoliticaComputo p)
    {
        // Unlike rules, an identical policy re-import is rejected rather than ignored.
        if (Politiche.Any(x => x.Id == p.Id && x.Versione == p.Versione)) throw new ErroreScadenze($"Politica {p.Chiave} gia' presente.");
        if (p.Approvata || p.Approvazioni.Count > 0) throw new ErroreScadenze("Una politica entra non approvata.");
        Politiche.Add(p);
    }
    public void AggiungiCalendario(CalendarioFestivo c)
    {
        if (Calendari.Any(x => x.Id == c.Id && x.Versione == c.Versione)) throw new ErroreScadenze($"Calendario {c.Chiave} gia' presente.");
        if (c.Approvato || c.Approvazioni.Count > 0) throw new ErroreScadenze("Un calendario entra non approvato.");
        Calendari.Add(c);
    }

    // ---- Approvazione
    private static void Permesso(IAutorizzazioni aut, string attore)
    {
        // A single permission covers approving, activating and suspending rules, policies and
        // calendars.
        if (!aut.PuoApprovareRegole(attore)) throw new ErroreScadenze($"{attore} non e' autorizzato ad approvare regole, politiche o calendari.");
    }
    public void ApprovaCalendario(string id, int versione, string attore, IAutorizzazioni aut, string nota = "")
    {
        Permesso(aut, attore);
        var c = Calendario(id, versione) ?? throw new ErroreScadenze("Calendario non trovato.");
        if (c.Dimostrativo && !ConsentiDimostrative) throw new ErroreScadenze("Calendario dimostrativo: non approvabile per l'uso reale.");
        // A start year of 0 means unset, and the range must not be reversed: 2024 to 2023 is
        // refused.
        if (c.ValidoAlAnno < c.ValidoDalAnno || c.ValidoDalAnno == 0) throw new ErroreScadenze("Anni di validita' del calendario non indicati.");
        c.Approvato = true;
        c.Approvazioni.Add(new Approvazione { Azione = "approvato", Attore = attore, Quando = DateTimeOffset.Now, Nota = nota });
    }
    public void ApprovaPolitica(string id, int versione, string attore, IAutorizzazioni aut, string nota = "")
    {
        Permesso(aut, attore);
        var p = Politica(id, versione) ?? throw new ErroreScadenze("Politica non trovata.");
        if (p.Dimostrativa && !ConsentiDimostrative) throw new ErroreScadenze("Politica dimostrativa: non approvabile per l'uso reale.");
        // Una politica senza casi attesi non si approva.
        if (p.CasiAttesi.Count == 0) throw new ErroreScadenze("Politica senza casi attesi approvati: non approvabile.");
        // `cal` stays null when the policy names no calendar, and is passed to the expected-case
        // check as is.
        CalendarioFestivo? cal = null;
        if (p.CalendarioId != null)
        {
            // A null calendar version resolves to the latest one, and it is that version which
            // must already be approved.
            cal = Calendario(p.CalendarioId, p.CalendarioVersione);
            if (cal == null || !cal.Approvato) throw new ErroreScadenze("Il calendario della politica non e' approvato.");
        }
        // The policy is approved only if `Motore.VerificaCasiAttesi` returns no errors; otherwise
        // all of them are reported together.
        var errori = Motore.VerificaCasiAttesi(p, cal);
        if (errori.Count > 0) throw new ErroreScadenze("Casi attesi non riprodotti:\n" + string.Join("\n", errori));
        p.Approvata = true;
        p.Approvazioni.Add(new Approvazione { Azione = "approvata", Attore = attore, Quando = DateTimeOffset.Now, Nota = nota });
    }
    /// <summary>Approva la regola: le fonti verificate entrano nel registro con attore e data.</summary>
    public void Approva(string id, int versione, string attore, IAutorizzazioni aut, string nota = "")
    {
        Permesso(aut, attore);
        var r = Regola(id, versione) ?? throw new ErroreScadenze("Regola non trovata.");
        if (r.Stato is not (StatoEditoriale.Bozza or StatoEditoriale.DaVerificare))
            throw new ErroreScadenze($"Regola in stato {r.Stato}: non approvabile.");
        // Sources with no reviewer are stamped with the approver and today's date. Sources already
        // reviewed keep their own data. This is what lets the reviewer and date checks in
        // `ControlliAttivazione` pass.
        foreach (var f in r.Fonti.Where(f => string.IsNullOrEmpty(f.Revisore)))
        { f.Revisore = attore; f.VerificataIl = DateOnly.FromDateTime(DateTime.Today); }
        r.Stato = StatoEditoriale.Approvata;
        r.Approvazioni.Add(new Approvazione { Azione = "approvata", Attore = attore, Quando = DateTimeOffset.Now, Nota = nota });
    }

    // ---- Attivazione
    public List<string> ControlliAttivazione(Regola r)
    {
        // Collects every problem instead of stopping at the first; an empty list means the rule
        // can be activated.
        var problemi = new List<string>();
        if (r.Stato != StatoEditoriale.Approvata) problemi.Add($"stato {r.Stato}: serve l'approvazione");
        if (r.Dimostrativa && !ConsentiDimostrative) problemi.Add("regola dimostrativa");
        if (r.Fonti.Count == 0) problemi.Add("nessuna fonte");
        foreach (var f in r.Fonti)
        {
            if (f.Riferimento.Length == 0 || f.Testo.Length == 0) problemi.Add("fonte senza riferimento puntuale o testo");
            if (f.VerificataIl == null || string.IsNullOrEmpty(f.Revisore))
                problemi.Add($"fonte {f.Riferimento} senza data di verifica o revisore");
        }
        if (r.Regime == null) problemi.Add("regime temporale non definito");
        if (r.CasiProva.Count == 0) problemi.Add("nessun caso di prova");
        var v = r.Vincolo;
        // Only these two constraint types get the event, policy and suspension checks. Other types
        // skip them.
        switch (v.Tipo)
        {
            case TipoVincolo.DecorrenzaDaFatto or TipoVincolo.TermineDaAssegnare:
                // The starting event may come either from the trigger or from the rule this one
                // depends on.
                if (r.Innesco.TipoEvento == null && v.DipendeDaRegola == null)
                    problemi.Add("evento iniziale non definito");
                if (v.PoliticaId == null) problemi.Add("politica di computo non indicata");
                else
                {
                    var p = Politica(v.PoliticaId, v.PoliticaVersione);
                    // The policy is resolved like `Politica`: a null version means the latest, and
                    // that version must be approved.
                    if (p == null || !p.Approvata) problemi.Add("politica di computo non approvata");
                }
                if (v.Sospensione == ApplicabilitaSospensione.NonSpecificata) problemi.Add("applicabilita' della sospensione non indicata");
                if (v.Sospensione == ApplicabilitaSospensione.SecondoFatto && string.IsNullOrEmpty(v.CampoSospensione))
                    problemi.Add("fatto che decide la sospensione non indicato");
                break;
        }
        // A positive duration is required only when the term runs from a fact.
        if (v.Tipo == TipoVincolo.DecorrenzaDaFatto && (v.Quantita == null || v.Quantita <= 0)) problemi.Add("durata non indicata");
        if (v.DipendeDaRegola != null) { var ciclo = CicloDa(r); if (ciclo != null) problemi.Add("dipendenza circolare: " + string.Join(" -> ", ciclo)); }
        // Any nature other than the literal "non classificata" needs at least one supporting
        // source.
        if (r.Effetti.Natura != "non classificata" && r.Effetti.Fonti.Count == 0) problemi.Add("natura del termine indicata senza fonte");
        return problemi;
    }

    /// <summary>Attiva la regola se i controlli passano; archivia le altre attive della stessa serie.</summary>
    public List<Regola> Attiva(string id, int versione, string attore, IAutorizzazioni aut)
    {
        Permesso(aut, attore);
        var r = Regola(id, versione) ?? throw new ErroreScadenze("Regola non trovata.");
        var problemi = ControlliAttivazione(r);
        if (problemi.Count > 0) throw new ErroreScadenze($"Regola {r.Chiave} non attivabile: " + string.Join("; ", problemi));
        // Archiving happens only after all checks have passed, so a failed activation leaves every
        // version unchanged. It archives every other active version with the same id.
        var archiviate = Regole.Where(x => x.Id == id && x.Versione != versione && x.Stato == StatoEditoriale.Attiva).ToList();
        foreach (var a in archiviate)
        {
            a.Stato = StatoEditoriale.Archiviata;
            a.Approvazioni.Add(new Approvazione { Azione = "archiviata: sostituita da " + r.Chiave, Attore = attore, Quando = DateTimeOffset.Now });
        }
        r.Stato = StatoEditoriale.Attiva;
        r.Approvazioni.Add(new Approvazione { Azione = "attivata", Attore = attore, Quando = DateTimeOffset.Now });
        return archiviate;
    }
    public void Sospendi(string id, int versione, string attore, IAutorizzazioni aut, string motivo)
    {
        // No state check is made, so any version can be suspended.
        Permesso(aut, attore);
        var r = Regola(id, versione) ?? throw new ErroreScadenze("Regola non trovata.");
        r.Stato = StatoEditoriale.Sospesa;
        r.Approvazioni.Add(new Approvazione { Azione = "sospesa", Attore = attore, Quando = DateTimeOffset.Now, Nota = motivo });
    }

    /// <summary>Percorso di una dipendenza circolare che tocca la regola, o null.</summary>
    public List<string>? CicloDa(Regola r)
    {
        // Follows the `DipendeDaRegola` chain and returns the path as soon as an id repeats,
        // ending with the repeated id. For example, A depends on B and B on A, which gives A, B,
        // A. A loop that does not return to the starting rule is also found: A to B, C, B gives A,
        // B, C, B. A dependency with no matching rule ends the walk with null.
        var visti = new List<string> { r.Id };
        var corrente = r;
        while (corrente.Vincolo.DipendeDaRegola is { } dip)
        {
            if (visti.Contains(dip)) { visti.Add(dip); return visti; }
            visti.Add(dip);
            // The active version is preferred by giving it key `int.MaxValue`; otherwise the
            // highest version is used. An unknown id makes `MaxBy` return null.
            corrente = Regole.Where(x => x.Id == dip).MaxBy(x => x.Stato == StatoEditoriale.Attiva ? int.MaxValue : x.Versione)!;
            if (corrente == null) return null;
        }
        return null;
    }

    // ---- Integrazione dell'archivio personale con il catalogo di serie
    /// <summary>
    /// Copia nel catalogo le regole, politiche e calendari del seme mancanti (stessa chiave e versione
    /// non ripetuta). Regole, politiche e calendari già presenti restano intatti: le decisioni
    /// dell'utente non vengono mai sovrascritte.
    /// </summary>
    public int Integra(Catalogo seme)
    {
        // Returns how many items were added across the three lists. The added objects are the
        // seed's own instances.
        int n = 0;
        // Calendars and policies are added directly, bypassing `AggiungiCalendario` and
        // `AggiungiPolitica`, so their approval state comes across from the seed.
        foreach (var c in seme.Calendari.Where(c => Calendario(c.Id, c.Versione) == null)) { Calendari.Add(c); n++; }
        foreach (var p in seme.Politiche.Where(p => !Politiche.Any(x => x.Id == p.Id && x.Versione == p.Versione))) { Politiche.Add(p); n++; }
        // Rules go through `Aggiungi` and its checks. A seed rule that is not a draft or awaiting
        // verification throws, and any items already added stay in the catalog.
        foreach (var r in seme.Regole.Where(r => Regola(r.Id, r.Versione) == null)) { Aggiungi(r); n++; }
        return n;
    }

    // ---- Persistenza
    public static Catalogo Carica(string percorso, bool consentiDimostrative = false)
    {
        // A missing file gives an empty catalog rather than an error.
        if (!File.Exists(percorso)) return new Catalogo { ConsentiDimostrative = consentiDimostrative };
        var c = JsonSerializer.Deserialize<Catalogo>(File.ReadAllText(percorso), Json.Opzioni) ?? new Catalogo();
        // A new instance is built because `ConsentiDimostrative` is init-only and excluded from
        // JSON, so it can only be set here.
        return new Catalogo { Regole = c.Regole, Politiche = c.Politiche, Calendari = c.Calendari, ConsentiDimostrative = consentiDimostrative };
    }
    /// <summary>Salvataggio atomico: il file precedente resta intatto se la scrittura non riesce.</summary>
    public void Salva(string percorso)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(percorso))!);
        // The JSON is written to a sibling temp file first. If serialization or writing fails, the
        // existing file is never touched.
        var tmp = percorso + ".tmp";
        File.WriteAllText(tmp, JsonSerializer.Serialize(this, Json.Opzioni));
        // The overwrite flag lets the temp file replace an existing catalog in one move.
        File.Move(tmp, percorso, true);
    }
}
