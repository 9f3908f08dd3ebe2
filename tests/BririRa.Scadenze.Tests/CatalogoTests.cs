/*
 * Exercises the rule catalogue under a single-user authorization: approving calendar, policy and
 * rules, rejecting a policy whose expected cases are not reproduced, adding drafts against changed
 * content, listing activation problems, versioned activation and suspension, circular dependency
 * paths, merging and a save and reload round trip, and the helpers naming series, keys and rites.
 * Civile() approves the calendar before the policy, the order the approval test shows is required.
 */
namespace BririRa.Scadenze.Tests;

public class CatalogoTests
{
    private const string U = "avv";
    /// <summary>
    /// The authorization is built for the same user U that every call passes; one built for another
    /// name makes the same calls throw.
    /// </summary>
    private static readonly UtenteUnico Aut = new(U);

    /// <summary>Catalogo civile di serie con calendario e politica approvati.</summary>
    private static Catalogo Civile()
    {
        var c = CatalogoCivile.Civile();
        c.ApprovaCalendario(CatalogoIniziale.CalendarioId, 1, U, Aut);
        c.ApprovaPolitica(CatalogoCivile.PoliticaId, 1, U, Aut);
        return c;
    }

    /// <summary>
    /// Takes the rule from a newly built stock catalogue, not from the one under test, so changes
    /// to it leave the tested catalogue untouched.
    /// </summary>
    private static Regola DiSerie(string id) => CatalogoCivile.Civile().Regole.Single(r => r.Id == id);

    [Fact]
    public void LePoliticheDiSerieRiproduconoICasiAttesi()
    {
        foreach (var c in new[] { CatalogoIniziale.Tributario(), CatalogoCivile.Civile() })
        {
            // Approval succeeds only when the policy reproduces its expected cases, so Approvata
            // being true checks both stock policies.
            var p = c.Politiche.Single();
            c.ApprovaCalendario(CatalogoIniziale.CalendarioId, 1, U, Aut);
            c.ApprovaPolitica(p.Id, p.Versione, U, Aut);
            Assert.True(p.Approvata);
        }
    }

    [Fact]
    public void ApprovareVuoleIlPermessoECasiAttesiRiprodotti()
    {
        var c = CatalogoCivile.Civile();
        var altro = new UtenteUnico("titolare");
        Assert.Throws<ErroreScadenze>(() => c.ApprovaCalendario(CatalogoIniziale.CalendarioId, 1, U, altro));
        // Even with the right user the policy cannot be approved while its calendar is still
        // unapproved.
        Assert.Throws<ErroreScadenze>(() => c.ApprovaPolitica(CatalogoCivile.PoliticaId, 1, U, Aut));
        c.ApprovaCalendario(CatalogoIniziale.CalendarioId, 1, U, Aut);
        var p = c.Politiche.Single();
        // Altering the expected date of C2 makes approval fail with the date actually computed,
        // 21/09/2026, and leaves the policy unapproved.
        p.CasiAttesi.Single(k => k.Id == "C2").Atteso = new(2026, 9, 19);
        var e = Assert.Throws<ErroreScadenze>(() => c.ApprovaPolitica(p.Id, 1, U, Aut));
        Assert.Contains("C2: atteso 19/09/2026, ottenuto 21/09/2026", e.Message);
        Assert.False(p.Approvata);
        Assert.Throws<ErroreScadenze>(() => c.Approva("CIV_APPELLO", 1, U, altro));
        c.Approva("CIV_APPELLO", 1, U, Aut);
        // Approval records the approving user as reviewer on the rule's first source, and
        // approving the same version again throws.
        Assert.Equal(U, c.Regola("CIV_APPELLO", 1)!.Fonti[0].Revisore);
        Assert.Throws<ErroreScadenze>(() => c.Approva("CIV_APPELLO", 1, U, Aut));
    }

    [Fact]
    public void AggiungereAccettaBozzeERiconosceLoStessoContenuto()
    {
        var c = Civile();
        var stessa = DiSerie("CIV_APPELLO");
        // Content identical to an existing version returns the instance already held, both before
        // and after approval.
        Assert.Same(c.Regola("CIV_APPELLO", 1), c.Aggiungi(stessa));
        c.Approva("CIV_APPELLO", 1, U, Aut);
        Assert.Same(c.Regola("CIV_APPELLO", 1), c.Aggiungi(DiSerie("CIV_APPELLO")));

        var diversa = DiSerie("CIV_APPELLO");
        // Changing content under the same id and version is rejected; a new version is rejected
        // when submitted as already approved and accepted as a draft.
        diversa.Vincolo.Quantita = 31;
        Assert.Throws<ErroreScadenze>(() => c.Aggiungi(diversa));
        diversa.Versione = 2;
        diversa.Stato = StatoEditoriale.Approvata;
        Assert.Throws<ErroreScadenze>(() => c.Aggiungi(diversa));
        diversa.Stato = StatoEditoriale.Bozza;
        Assert.Same(diversa, c.Aggiungi(diversa));
        Assert.Throws<ErroreScadenze>(() => c.Aggiungi(new Regola()));

        // The stock policy and calendar repeat version 1 and are rejected, and an approved new
        // policy version is rejected too, while a new calendar version is accepted and returned by
        // a lookup with null version.
        Assert.Throws<ErroreScadenze>(() => c.AggiungiPolitica(CatalogoCivile.Politica()));
        Assert.Throws<ErroreScadenze>(() => c.AggiungiCalendario(CatalogoIniziale.Calendario()));
        var approvata = CatalogoCivile.Politica();
        approvata.Versione = 2;
        approvata.Approvata = true;
        Assert.Throws<ErroreScadenze>(() => c.AggiungiPolitica(approvata));
        var nuovo = CatalogoIniziale.Calendario();
        nuovo.Versione = 2;
        c.AggiungiCalendario(nuovo);
        Assert.Same(nuovo, c.Calendario(CatalogoIniziale.CalendarioId, null));
    }

    [Fact]
    public void IControlliDiAttivazioneElencanoTuttiIProblemi()
    {
        var c = Civile();
        var r = new Regola
        {
            Id = "X", Stato = StatoEditoriale.Approvata, Vincolo = new Vincolo { Tipo = TipoVincolo.DecorrenzaDaFatto, PoliticaId = "ASSENTE" },
            Effetti = new EffettiTermine { Natura = "perentorio" }
        };
        // All problems come back together in a fixed order rather than stopping at the first one.
        Assert.Equal(
        [
            "nessuna fonte", "regime temporale non definito", "nessun caso di prova", "evento iniziale non definito",
            "politica di computo non approvata", "applicabilita' della sospensione non indicata", "durata non indicata",
            "natura del termine indicata senza fonte"
        ], c.ControlliAttivazione(r));
        // An unapproved stock rule reports its DaVerificare state and cannot be activated.
        Assert.Contains("stato DaVerificare: serve l'approvazione", c.ControlliAttivazione(c.Regola("CIV_APPELLO", 1)!));
        Assert.Throws<ErroreScadenze>(() => c.Attiva("CIV_APPELLO", 1, U, Aut));
    }

    [Fact]
    public void AttivareUnaNuovaVersioneArchiviaLaPrecedenteESospendereLaTogliDalleAttive()
    {
        var c = Civile();
        c.Approva("CIV_APPELLO", 1, U, Aut);
        // The first activation replaces nothing; activating version 2 returns version 1, which
        // becomes Archiviata, and the counts by state see one active rule.
        Assert.Empty(c.Attiva("CIV_APPELLO", 1, U, Aut));
        var v2 = DiSerie("CIV_APPELLO");
        v2.Versione = 2;
        c.Aggiungi(v2);
        c.Approva("CIV_APPELLO", 2, U, Aut);
        Assert.Equal([c.Regola("CIV_APPELLO", 1)!], c.Attiva("CIV_APPELLO", 2, U, Aut));
        Assert.Equal(StatoEditoriale.Archiviata, c.Regola("CIV_APPELLO", 1)!.Stato);
        Assert.Same(v2, c.RegolaAttiva("CIV_APPELLO"));
        Assert.Equal(1, c.Copertura()[StatoEditoriale.Attiva]);

        c.Sospendi("CIV_APPELLO", 2, U, Aut, "in revisione");
        // After suspension the rule no longer counts as active, and the counts by state move it to
        // Sospesa.
        Assert.Null(c.RegolaAttiva("CIV_APPELLO"));
        Assert.Equal(1, c.Copertura()[StatoEditoriale.Sospesa]);
    }

    [Fact]
    public void UnaDipendenzaCircolareERiportataConIlPercorso()
    {
        var c = Civile();
        c.Regola("CIV_APPELLO", 1)!.Vincolo.DipendeDaRegola = "CIV_CASSAZIONE";
        c.Regola("CIV_CASSAZIONE", 1)!.Vincolo.DipendeDaRegola = "CIV_APPELLO";
        // The cycle path starts and ends on the same id; pointing the dependency at an unknown id
        // breaks the cycle and gives null.
        Assert.Equal(["CIV_APPELLO", "CIV_CASSAZIONE", "CIV_APPELLO"], c.CicloDa(c.Regola("CIV_APPELLO", 1)!));
        c.Approva("CIV_APPELLO", 1, U, Aut);
        Assert.Contains("dipendenza circolare: CIV_APPELLO -> CIV_CASSAZIONE -> CIV_APPELLO",
            c.ControlliAttivazione(c.Regola("CIV_APPELLO", 1)!));
        c.Regola("CIV_CASSAZIONE", 1)!.Vincolo.DipendeDaRegola = "ASSENTE";
        Assert.Null(c.CicloDa(c.Regola("CIV_APPELLO", 1)!));
    }

    [Fact]
    public void IntegrareAggiungeSoloIlMancanteESalvareConservaStatiEApprovazioni()
    {
        var c = Civile();
        c.Approva("CIV_APPELLO", 1, U, Aut);
        c.Attiva("CIV_APPELLO", 1, U, Aut);
        // Merging returns the number of added items: none for the same stock catalogue, every
        // policy and rule for the tributary one.
        Assert.Equal(0, c.Integra(CatalogoCivile.Civile()));
        var tributario = CatalogoIniziale.Tributario();
        Assert.Equal(tributario.Politiche.Count + tributario.Regole.Count, c.Integra(tributario));

        var file = Path.Combine(Path.GetTempPath(), "catalogo-" + Guid.NewGuid().ToString("N") + ".json");
        try
        {
            c.Salva(file);
            var letto = Catalogo.Carica(file);
            Assert.Equal(StatoEditoriale.Attiva, letto.RegolaAttiva("CIV_APPELLO")!.Stato);
            // Reloading must keep the state, the approval actions in their order, the content
            // fingerprint, the policy approval and the rule count.
            Assert.Equal(["approvata", "attivata"], letto.RegolaAttiva("CIV_APPELLO")!.Approvazioni.Select(a => a.Azione));
            Assert.Equal(c.Regola("CIV_APPELLO", 1)!.ImprontaContenuto, letto.RegolaAttiva("CIV_APPELLO")!.ImprontaContenuto);
            Assert.True(letto.Politica(CatalogoCivile.PoliticaId, 1)!.Approvata);
            Assert.Equal(c.Regole.Count, letto.Regole.Count);
        }
        finally { File.Delete(file); }
    }

    [Fact]
    public void SerieChiaviERitiSeguonoITestiDelleRegole()
    {
        // A numbered series returns all its members, a rule outside any series returns only
        // itself, and null returns nothing.
        Assert.Equal(["CIV_MEMORIA_171TER_1", "CIV_MEMORIA_171TER_2", "CIV_MEMORIA_171TER_3"], CatalogoCivile.SerieDi("CIV_MEMORIA_171TER_2"));
        Assert.Equal(["CIV_APPELLO"], CatalogoCivile.SerieDi("CIV_APPELLO"));
        Assert.Empty(CatalogoCivile.SerieDi(null));
        Assert.Contains("precisazione conclusioni", CatalogoCivile.ChiaviDi("CIV_189_CONCLUSIONI"));
        Assert.Equal("", CatalogoCivile.ChiaviDi("CIV_APPELLO"));

        Assert.Equal("appello", CatalogoCivile.RitoDi("CIV_APPELLO_COMPARIRE"));
        Assert.Equal("famiglia", CatalogoCivile.RitoDi("CIV_FAM_APPELLO_COMPARIRE"));
        Assert.Equal("famiglia", CatalogoCivile.RitoDi("CIV_NOTIFICA_ORDINE_PROTEZIONE"));
        Assert.Equal("lavoro", CatalogoCivile.RitoDi("CIV_LAV_APPELLO"));
        Assert.Equal("semplificato", CatalogoCivile.RitoDi("CIV_281DUODECIES_MEMORIA"));
        Assert.Equal("ordinario", CatalogoCivile.RitoDi("CIV_MEMORIA_171TER_1"));
        Assert.Equal("esecuzione", CatalogoCivile.RitoDi("CIV_ISTANZA_VENDITA_AUTOVEICOLI"));
        Assert.Null(CatalogoCivile.RitoDi("CIV_APPELLO"));

        // The description can outweigh the register, as "Separazione consensuale" under LAV gives
        // famiglia, while ESIM gives esecuzione even with "appello"; unrecognized combinations and
        // missing values give null.
        Assert.Equal("famiglia", CatalogoCivile.RitoFascicolo("LAV", "Separazione consensuale"));
        Assert.Equal("lavoro", CatalogoCivile.RitoFascicolo("LAV", null));
        Assert.Equal("lavoro", CatalogoCivile.RitoFascicolo("", "appello lavoro"));
        Assert.Equal("esecuzione", CatalogoCivile.RitoFascicolo("ESIM", "appello"));
        Assert.Equal("semplificato", CatalogoCivile.RitoFascicolo("", "Rito semplificato di cognizione"));
        Assert.Equal("appello", CatalogoCivile.RitoFascicolo("", "Secondo grado - ordinario"));
        Assert.Equal("ordinario", CatalogoCivile.RitoFascicolo("CC", "Ordinario di cognizione"));
        Assert.Null(CatalogoCivile.RitoFascicolo("SIGP", "ORDINARIO"));
        Assert.Null(CatalogoCivile.RitoFascicolo(null, null));
    }
}
