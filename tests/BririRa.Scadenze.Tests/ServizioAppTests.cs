/*
 * Exercises ServizioApp on the folder provided by ConCartella, mostly for both the tributary and
 * the civil system. The tests cover catalog creation and approval persisting across reopening,
 * hearing alignment that proposes automatic terms, previews that leave the archive untouched, bulk
 * agenda insertion, and agenda and queue kept apart per system. Apri opens without approving,
 * while Approvato is used where rules must already be active. Several tests open a second
 * ServizioApp or load the catalog file directly, to check what was written to disk rather than
 * what one instance holds in memory.
 */
namespace BririRa.Scadenze.Tests;

public class ServizioAppTests : ConCartella
{
    /// <summary>
    /// Reference day passed to hearing alignment and to the confirmation count.
    /// </summary>
    private static readonly DateOnly Oggi = new(2026, 6, 1);
    /// <summary>
    /// A hearing with no time. Passing it to Fascicolo gives a case with this hearing, and omitting
    /// it gives the same case with the hearing gone.
    /// </summary>
    private static readonly UdienzaRegistro Trattazione = new(new DateOnly(2026, 9, 15), null, "Udienza di trattazione del 15/09/2026", "TRATTAZIONE");

    /// <summary>
    /// Number of standard rules: the tributary catalog for Ptt, the civil catalog for any other
    /// system.
    /// </summary>
    private static int RegoleDiSerie(Sistema s) =>
        (s == Sistema.Ptt ? CatalogoIniziale.Tributario() : CatalogoCivile.Civile()).Regole.Count;

    [Theory, InlineData(Sistema.Ptt), InlineData(Sistema.Sicid)]
    public void AprireLaCartellaPortaIlCatalogoDiSerieEConservaLeApprovazioni(Sistema s)
    {
        var app = Apri(s);
        Assert.True(File.Exists(Path.Combine(_cartella, "catalogo-scadenze.json")));
        Assert.Equal(RegoleDiSerie(s), app.Catalogo.Regole.Count);
        app.ApprovaCatalogo();
        // A blank user name falls back to Environment.UserName, and the approvals read back from
        // disk leave every standard rule active.
        var riaperta = new ServizioApp(_cartella, s, "  ");
        Assert.Equal(Environment.UserName, riaperta.Utente);
        Assert.Equal(RegoleDiSerie(s), riaperta.Catalogo.Regole.Count);
        Assert.Equal(RegoleDiSerie(s), riaperta.RegoleAttive.Count());
    }

    [Theory, InlineData(Sistema.Ptt), InlineData(Sistema.Sicid)]
    public void ApprovareIlCatalogoAttivaTutteLeRegoleDiSerie(Sistema s)
    {
        var app = Apri(s);
        Assert.Equal(RegoleDiSerie(s), app.DaApprovare().Count);
        // The returned list holds problems, so empty means success. A second call also returns
        // empty.
        Assert.Empty(app.ApprovaCatalogo());
        Assert.Empty(app.DaApprovare());
        Assert.Equal(RegoleDiSerie(s), app.RegoleAttive.Count());
        Assert.True(app.Catalogo.Politiche.Single().Approvata);
        Assert.Empty(app.ApprovaCatalogo());
    }

    [Fact]
    public void ApprovareUnaCartellaNonSegnaVerificateLeFontiDiUnAltra()
    {
        // Approving the first folder must not mark as reviewed the sources in a second folder's
        // catalog file.
        Approvato(Sistema.Sicid);
        var altra = Path.Combine(_cartella, "altra");
        var b = new ServizioApp(altra, Sistema.Sicid, "avv.bianchi");
        var fonti = () => Catalogo.Carica(Path.Combine(altra, "catalogo-scadenze.json")).Regole.SelectMany(r => r.Fonti);
        Assert.All(fonti(), f => Assert.Null(f.Revisore));
        // Approval in the second folder records its own user as reviewer on every source.
        Assert.Empty(b.ApprovaCatalogo());
        Assert.All(fonti(), f => Assert.Equal("avv.bianchi", f.Revisore));
    }

    [Fact]
    public void AllineareLeUdienzeProponeITerminiAutomaticiEContestaLUdienzaSparita()
    {
        var app = Approvato(Sistema.Ptt);
        var f = Fascicolo(Sistema.Ptt, Trattazione);
        // The count is of newly created proposals. Alignment also records the registration date as
        // a case fact.
        Assert.True(app.AllineaUdienze([f], Oggi, "PTT") > 0);
        Assert.Equal("15/01/2026", app.Archivio.Fatti[f.Rif.ChiaveArchivio]["data_iscrizione"]);
        var proposte = app.Proposte(f);
        Assert.Equal(["TRIB_DOCUMENTI", "TRIB_MEMORIE"], proposte.Select(p => p.RegolaId).Order());
        // 20 giorni liberi prima del 15/09: agosto non si conta, 25/07 sabato -> venerdi' 24/07.
        var documenti = proposte.Single(p => p.RegolaId == "TRIB_DOCUMENTI");
        Assert.Equal(new DateOnly(2026, 7, 24), documenti.Data);
        // Aligning the same hearing again creates nothing.
        Assert.Equal(0, app.AllineaUdienze([f], Oggi, "PTT"));

        Assert.True(app.AggiungiInAgenda(documenti));
        // When the hearing is gone, the term already in the agenda goes to review with its entry
        // flagged, and the unconfirmed one loses its date.
        app.AllineaUdienze([Fascicolo(Sistema.Ptt)], Oggi, "PTT");
        Assert.Equal(Validita.DaRivedere, documenti.Validita);
        Assert.True(app.Voci().Single().DaRivedere);
        Assert.Null(proposte.Single(p => p.RegolaId == "TRIB_MEMORIE").Data);
    }

    [Fact]
    public void AllineareLeUdienzeCiviliRegistraUdienzaEIscrizioneSenzaTerminiAutomatici()
    {
        // Nessuna regola civile e' automatica da udienza: si registrano l'evento e il fatto.
        var app = Approvato(Sistema.Sicid);
        var f = Fascicolo(Sistema.Sicid, Trattazione);
        // Civil alignment creates no proposals but records a verified hearing event, which becomes
        // contested once the hearing is gone.
        Assert.Equal(0, app.AllineaUdienze([f], Oggi, "SICID"));
        Assert.Empty(app.Proposte(f));
        Assert.Equal("15/01/2026", app.Archivio.Fatti[f.Rif.ChiaveArchivio]["data_iscrizione"]);
        var udienza = Assert.Single(app.Archivio.Eventi);
        Assert.Equal(StatoVerificaEvento.Verificato, udienza.Verifica);
        app.AllineaUdienze([Fascicolo(Sistema.Sicid)], Oggi, "SICID");
        Assert.Equal(StatoVerificaEvento.Contestato, udienza.Verifica);
    }

    [Theory, InlineData(Sistema.Ptt, "TRIB_APPELLO", 2026, 9, 14), InlineData(Sistema.Sicid, "CIV_APPELLO", 2026, 7, 15)]
    public void LAnteprimaCalcolaSenzaToccareLArchivio(Sistema s, string regola, int a, int m, int g)
    {
        var app = Approvato(s);
        var fatti = new Dictionary<string, string> { ["sospensione_feriale"] = "si" };
        // The preview computes from the facts passed in; the three archive lists stay empty.
        var prova = app.Prova(Fascicolo(s), new DateOnly(2026, 6, 15), "controparte", [new(regola)], fatti);
        Assert.Equal(new DateOnly(a, m, g), prova.Single().Data);
        Assert.Empty(app.Archivio.Proposte);
        Assert.Empty(app.Archivio.Eventi);
        Assert.Empty(app.Archivio.Documenti);
    }

    [Fact]
    public void LAnteprimaDiUnTermineAssegnatoVuoleIGiorni()
    {
        var app = Approvato(Sistema.Sicid);
        var fatti = new Dictionary<string, string> { ["sospensione_feriale"] = "si" };
        var udienza = new DateOnly(2026, 11, 20);
        // Without assigned days there is no date; with 60 days, counting back from the hearing
        // gives the expected date.
        Assert.Null(app.Prova(Fascicolo(Sistema.Sicid), udienza, "tutte le parti", [new("CIV_189_CONCLUSIONI")], fatti).Single().Data);
        var con = app.Prova(Fascicolo(Sistema.Sicid), udienza, "tutte le parti", [new("CIV_189_CONCLUSIONI", 60, "ordinanza")], fatti).Single();
        // 60 giorni prima del 20/11/2026: 21/09/2026.
        Assert.Equal(new DateOnly(2026, 9, 21), con.Data);
    }

    [Theory, InlineData(Sistema.Ptt, "TRIB_APPELLO", "TRIB_APPELLO_LUNGO"), InlineData(Sistema.Sicid, "CIV_COSTITUZIONE_ATTORE", "CIV_APPELLO_LUNGO")]
    public void MettereInAgendaRiportaIProblemiEInserisceGliAltri(Sistema s, string regola, string senzaIscrizione)
    {
        var app = Approvato(s);
        // The deposit field is emptied, so the rule named senzaIscrizione is expected to report a
        // problem.
        var f = Fascicolo(s) with { Depositato = "" };
        var fatti = new Dictionary<string, string> { ["sospensione_feriale"] = "si" };
        Assert.Empty(app.MettiInAgenda(f, new DateOnly(2026, 6, 15), "controparte", "notifica", [new(regola)], fatti));
        // The rule already in the agenda adds neither a problem nor a second entry; the two
        // problems come from the other rules.
        var problemi = app.MettiInAgenda(f, new DateOnly(2026, 6, 15), "controparte", "notifica",
            [new(regola), new(senzaIscrizione), new("NON_ESISTE")], fatti);
        Assert.Equal(2, problemi.Count);
        Assert.Contains(problemi, p => p.Contains("NON_ESISTE"));
        var voce = Assert.Single(app.Voci());
        Assert.Equal(regola, voce.RegolaId);
        Assert.Equal(app.Prova(f, new DateOnly(2026, 6, 15), "controparte", [new(regola)], fatti).Single().Data, voce.Data);
    }

    [Fact]
    public void UnaPropostaVistaPrimaDiUnCambioNonSiConferma()
    {
        var app = Approvato(Sistema.Ptt);
        var f = Fascicolo(Sistema.Ptt, Trattazione);
        app.AllineaUdienze([f], Oggi, "PTT");
        // A proposal read through a separate instance is kept as a snapshot. After any fact change
        // it is refused, and a fresh read is accepted.
        var vista = new ServizioApp(_cartella, Sistema.Ptt, "avv").Proposte(f).First(p => p.RegolaId == "TRIB_MEMORIE");
        app.Scadenzario.ImpostaFatto(app.Utente, f.Rif, "nota", "cambiata");
        Assert.Throws<ErroreScadenze>(() => app.AggiungiInAgenda(vista));
        var corrente = app.Proposte(f).First(p => p.RegolaId == "TRIB_MEMORIE");
        Assert.True(app.AggiungiInAgenda(corrente));
        Assert.Equal(corrente.Data, Assert.Single(app.Voci()).Data);
    }

    [Fact]
    public void AgendaECodaSonoDelSistema()
    {
        var tributi = Approvato(Sistema.Ptt);
        var f = Fascicolo(Sistema.Ptt, Trattazione);
        tributi.AllineaUdienze([f], Oggi, "PTT");
        // With the later reference day one fewer proposal is counted to confirm.
        Assert.Equal(2, tributi.DaConfermare(Oggi));
        Assert.Equal(1, tributi.DaConfermare(new DateOnly(2026, 8, 1)));
        tributi.AggiungiInAgenda(tributi.Proposte(f).Single(p => p.RegolaId == "TRIB_MEMORIE"));
        Assert.Equal(1, tributi.DaConfermare(Oggi));

        var civile = Approvato(Sistema.Sicid);
        var fatti = new Dictionary<string, string> { ["sospensione_feriale"] = "si" };
        // Both terms are inserted, so nothing is left to confirm, and the entries come back in
        // date order.
        civile.MettiInAgenda(Fascicolo(Sistema.Sicid), new DateOnly(2026, 6, 15), "controparte", "",
            [new("CIV_CASSAZIONE"), new("CIV_APPELLO")], fatti);
        Assert.Equal(0, civile.DaConfermare(Oggi));
        Assert.Equal([new DateOnly(2026, 7, 15), new DateOnly(2026, 9, 14)], civile.Voci().Select(v => v.Data));

        // Reopening the tributary system sees only its own entry and queue, even though both
        // systems share the folder.
        var ancoraTributi = Apri(Sistema.Ptt);
        Assert.Equal(new DateOnly(2026, 9, 4), Assert.Single(ancoraTributi.Voci()).Data);
        Assert.Equal(1, ancoraTributi.DaConfermare(Oggi));
    }
}
