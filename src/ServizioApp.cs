/*
 * Coordinates the deadline catalogue, the archive of proposed deadlines and the agenda for one
 * user and one system. The constructor loads the catalogue and the archive from JSON files in a
 * data folder and merges in a built-in catalogue chosen by the system. It then builds a
 * Scadenzario and an AgendaArchivio over that same archive. Public operations hand the rule work
 * to Scadenzario or Catalogo and then write both files through Salva. Prova works on a throwaway
 * archive and saves nothing. ErroreScadenze failures are caught per item, so one bad item does not
 * stop the rest of a loop.
 */
namespace BririRa.Scadenze;

public sealed record EventoStorico(DateOnly Data, string Descrizione, string Tipo = "")
{
    public override string ToString() => $"{Data:dd/MM/yyyy}  {Descrizione}";
}

public sealed record RegolaSuggerita(Regola Regola, int Punteggio, bool Adatta);

/// <summary>Servizio di applicazione: coordina dominio, cataloghi e archivio
/// per i casi d'uso della segreteria. Non contiene regole di calcolo.</summary>
public sealed class ServizioApp
{
    /// <summary>
    /// A positive Giorni makes the caller declare a duration from Provvedimento; null or zero
    /// leaves the computed duration alone.
    /// </summary>
    public sealed record Richiesta(string RegolaId, int? Giorni = null, string Provvedimento = "");

    public string Cartella { get; }
    public Sistema Sistema { get; }
    public string Utente { get; }
    public IAutorizzazioni Aut { get; }
    public Catalogo Catalogo { get; }
    public ArchivioScadenze Archivio { get; }
    public Scadenzario Scadenzario { get; }
    public AgendaArchivio Agenda { get; }
    private string FileArchivio => Path.Combine(Cartella, "scadenze.json");
    private string FileCatalogo => Path.Combine(Cartella, "catalogo-scadenze.json");

    public ServizioApp(string cartellaDati, Sistema sistema, string utente)
    {
        Cartella = cartellaDati; Sistema = sistema;
        // A blank or whitespace user falls back to the operating-system account name; any other
        // value is trimmed.
        Utente = string.IsNullOrWhiteSpace(utente) ? Environment.UserName : utente.Trim();
        Aut = new UtenteUnico(Utente);
        Catalogo = Catalogo.Carica(FileCatalogo, consentiDimostrative: false);
        // Integra returns how many entries the merge added; that count decides whether the
        // catalogue file is rewritten.
        int aggiunte = Catalogo.Integra(sistema == Sistema.Ptt
            ? CatalogoIniziale.Tributario() : CatalogoCivile.Civile());
        Archivio = ArchivioScadenze.Carica(FileArchivio);
        Scadenzario = new Scadenzario(Archivio, Catalogo, Aut);
        Agenda = new AgendaArchivio(Archivio);
        // The catalogue is written back only when the merge added something, so a startup with
        // nothing new leaves the file untouched.
        if (aggiunte > 0) Catalogo.Salva(FileCatalogo);
    }

    public void Salva() { Archivio.Salva(FileArchivio); Catalogo.Salva(FileCatalogo); }

    public IEnumerable<Regola> RegoleAttive => Catalogo.Attive(Sistema == Sistema.Ptt
        ? Giurisdizione.Tributaria : Giurisdizione.Civile);

    // ---- udienze SICID/SIGIT -------------------------------------------

    public int AllineaUdienze(IEnumerable<DatiFascicolo> fascicoli, DateOnly oggi, string provenienza)
    {
        // Change measure: the sum of revisions plus the proposal count. For example, revisions 1
        // and 3 give 6; after one goes to 4 and a new one appears at 1, the total is 9 and the
        // method returns 3.
        int prima = Archivio.Proposte.Sum(p => p.Revisione) + Archivio.Proposte.Count;
        foreach (var f in fascicoli)
        {
            // A fascicolo that throws is skipped, and the files are saved once after the loop.
            try
            {
                // The deposit date must match dd/MM/yyyy exactly after trimming; if it does not,
                // no filing fact is set, but the hearings are still processed.
                if (DateOnly.TryParseExact(f.Depositato.Trim(), "dd/MM/yyyy",
                        System.Globalization.CultureInfo.InvariantCulture,
                        System.Globalization.DateTimeStyles.None, out var dt))
                    Scadenzario.ImpostaFatto(Utente, f.Rif, "data_iscrizione", dt.ToString("dd/MM/yyyy"));
                Scadenzario.AggiornaDaUdienze(Utente, f.Rif, f.Udienze, provenienza, oggi);
            }
            catch (ErroreScadenze) { /* fascicolo non interpretabile: si salta */ }
        }
        Salva();
        return Archivio.Proposte.Sum(p => p.Revisione) + Archivio.Proposte.Count - prima;
    }

    public List<Proposta> Proposte(DatiFascicolo f) => Scadenzario.DelFascicolo(Utente, f.Rif);

    public bool AggiungiInAgenda(Proposta p)
    {
        // The archive is saved whether or not the insertion succeeded.
        bool ok = Scadenzario.ConfermaEInserisci(Utente, p.Id, p.Revisione, Agenda);
        Salva();
        return ok;
    }

    Giurisdizione Giurisdizione =>
        Sistema == Sistema.Ptt ? Giurisdizione.Tributaria : Giurisdizione.Civile;

    /// <summary>Regole non ancora rese attive: non approvate oggi, oppure
    /// approvate ma non attivate (nessuna versione successiva esiste).
    /// L'attivazione, non l'approvazione, le rende operative.</summary>
    public List<Regola> DaApprovare() =>
        Catalogo.Regole.Where(r => r.Giurisdizione == Giurisdizione
                && r.Stato is StatoEditoriale.Bozza or StatoEditoriale.DaVerificare or StatoEditoriale.Approvata)
            .Where(r => !Catalogo.Regole.Any(x => x.Id == r.Id && x.Versione > r.Versione))
            .ToList();

    public List<string> ApprovaCatalogo(string nota = "approvazione del catalogo con un click")
    {
        var problemi = new List<string>();
        // Prima d'ogni cosa: tutte le pubblicazioni di calendario disponibili.
        // Le date dipendenti si calcolano facendo riferimento alle nuove.
        foreach (var c in Catalogo.Calendari.Where(c => !c.Approvato))
            try { Catalogo.ApprovaCalendario(c.Id, c.Versione, Utente, Aut, nota); }
            catch (ErroreScadenze e) { problemi.Add($"calendario {c.Id}: {e.Message}"); }
        // Poi le politiche, e solo infine le regole che vi fanno riferimento.
        foreach (var p in Catalogo.Politiche.Where(p => !p.Approvata))
            try { Catalogo.ApprovaPolitica(p.Id, p.Versione, Utente, Aut, nota); }
            catch (ErroreScadenze e) { problemi.Add($"politica {p.Id}: {e.Message}"); }
        // DaApprovare is read only after the calendars and policies above have been approved.
        foreach (var r in DaApprovare())
        {
            try
            {
                // A rule that is already approved only needs activation; if approval throws,
                // activation is skipped for that rule alone.
                if (r.Stato != StatoEditoriale.Approvata)
                    Catalogo.Approva(r.Id, r.Versione, Utente, Aut, nota);
                Catalogo.Attiva(r.Id, r.Versione, Utente, Aut);
            }
            catch (ErroreScadenze e) { problemi.Add($"{r.Titolo}: {e.Message}"); }
        }
        Salva();
        return problemi;
    }

    // ---- calcolo su locale (il professionista vede il risultato) --------

    private static string? Iscrizione(DatiFascicolo f)
    {
        // Reformats a strict dd/MM/yyyy deposit date, so "05/03/2024 " becomes "05/03/2024"; any
        // other format yields null.
        if (DateOnly.TryParseExact(f.Depositato.Trim(), "dd/MM/yyyy",
            System.Globalization.CultureInfo.InvariantCulture,
            System.Globalization.DateTimeStyles.None, out var d))
            return d.ToString("dd/MM/yyyy");
        return null;
    }

    /// <summary>Calcola i termini su un archivio temporaneo, che viene scartato.
    /// Il professionista vede esattamente ciò che verrà confermato.</summary>
    public List<Proposta> Prova(DatiFascicolo f, DateOnly evento, string soggetto,
                                IEnumerable<Richiesta> richieste,
                                IReadOnlyDictionary<string, string> fatti)
    {
        // NuovoTermine writes into this temporary archive, so the real Archivio and its files are
        // never changed.
        var tmp = new ArchivioScadenze();
        var fattiAnteprima = new FattiFascicolo();
        // Facts are layered: first the saved facts, then the caller's facts override them, and the
        // deposit date is used only if the filing date is still missing.
        if (Archivio.Fatti.TryGetValue(f.Rif.ChiaveArchivio, out var salvati))
            foreach (var (k, v) in salvati.Valori) fattiAnteprima.Valori[k] = v;
        foreach (var (k, v) in fatti) fattiAnteprima.Valori[k] = v;
        if (fattiAnteprima["data_iscrizione"] == null)
        {
            var iscr = Iscrizione(f);
            if (iscr != null) fattiAnteprima.Valori["data_iscrizione"] = iscr;
        }
        tmp.Fatti[f.Rif.ChiaveArchivio] = fattiAnteprima;
        var s = new Scadenzario(tmp, Catalogo, Aut);
        var lista = new List<Proposta>();
        foreach (var r in richieste)
        {
            var p = s.NuovoTermine(Utente, f.Rif, r.RegolaId, evento, soggetto, "anteprima");
            // A null or non-positive Giorni is ignored, and the provvedimento text falls back to
            // "anteprima".
            if (r.Giorni is > 0 and var gd)
                s.ImpostaDurataDichiarata(Utente, p.Id, p.Revisione, gd,
                    r.Provvedimento.Length > 0 ? r.Provvedimento : "anteprima");
            lista.Add(p);
        }
        return lista;
    }

    public List<string> MettiInAgenda(DatiFascicolo f, DateOnly evento, string soggetto,
                                      string nota, IEnumerable<Richiesta> richieste,
                                      IReadOnlyDictionary<string, string> fatti)
    {
        var problemi = new List<string>();
        // The caller's facts are stored in the real archive before any term is created, so the
        // calculations below see them.
        foreach (var (k, v) in fatti) Scadenzario.ImpostaFatto(Utente, f.Rif, k, v);
        // The filing date from the deposit is set only when the archive does not already hold one.
        if (!Archivio.Fatti.TryGetValue(f.Rif.ChiaveArchivio, out var salvati) || salvati["data_iscrizione"] == null)
        {
            var iscr = Iscrizione(f);
            if (iscr != null) Scadenzario.ImpostaFatto(Utente, f.Rif, "data_iscrizione", iscr);
        }
        foreach (var r in richieste)
        {
            try
            {
                var p = Scadenzario.NuovoTermine(Utente, f.Rif, r.RegolaId, evento, soggetto, nota);
                // chi ha detto di sì l'ha già conteggiato su questi dati: non si rifà
                if (p.Istruttoria == StatoIstruttoria.Confermata
                    && p.Validita == Validita.Corrente && p.Calendario == StatoCalendario.Pubblicato)
                    continue;
                // An excluded proposal is reactivated with the note; a stale one is recalculated
                // instead.
                if (p.Istruttoria == StatoIstruttoria.Esclusa)
                    Scadenzario.Riattiva(Utente, p.Id,
                        $"ricreato dall'avvocato: {nota}");
                else if (p.Validita == Validita.DaRivedere)
                    Scadenzario.Ricalcola(Utente, p.Id);
                // A duration is declared only if it is positive, the proposal is open and the
                // duration differs from the one already assigned.
                if (r.Giorni is > 0 and var gd && p.Aperta && p.DurataAssegnata != gd)
                    Scadenzario.ImpostaDurataDichiarata(Utente, p.Id, p.Revisione, gd,
                        r.Provvedimento.Length > 0 ? r.Provvedimento
                            : "provvedimento del giudice");
                // Only a proposal that is ready for review and has a date goes on to confirmation;
                // every other one is reported and skipped.
                if (p.Istruttoria != StatoIstruttoria.ProntaPerRevisione || p.Data == null)
                { problemi.Add($"{p.Attivita}: data non calcolata"); continue; }
                // If confirmation fails, the proposal's calendar error is reported.
                if (!Scadenzario.ConfermaEInserisci(Utente, p.Id, p.Revisione, Agenda))
                    problemi.Add($"{p.Attivita}: {p.ErroreCalendario}");
            }
            catch (ErroreScadenze e) { problemi.Add(e.Message); }
        }
        // The archive and catalogue are saved even when problems were collected.
        Salva();
        return problemi;
    }

    // ---- termini --------------------------------------------------------

    public List<VoceAgenda> Voci() =>
        Scadenzario.VociAgenda(Utente).Where(v => v.Sistema == Sistema).ToList();

    public int DaConfermare(DateOnly oggi)
    {
        // Counts ready proposals from the queue whose archive key starts with the system name and
        // a colon and whose date is today or later; a null date never satisfies the comparison.
        return Scadenzario.CodaDaConfermare(Utente, oggi, 10)
            .Count(x => x.proposta.Istruttoria == StatoIstruttoria.ProntaPerRevisione
                        && x.proposta.ChiaveArchivio.StartsWith(Sistema + ":")
                        && x.proposta.Data >= oggi);
    }
}
