/*
 * Checks the deadline engine on the stock civil catalogue, whose calendar and policy the
 * constructor approves: day and month counts with or without the summer suspension, blocked
 * results that name the missing datum, assigned durations with a maximum, fixed dates, phase
 * constraints, dependent rules and the input fingerprint. Attiva forces a rule active in place,
 * optionally altering its constraint; Dati builds the facts with an enrollment date, the event
 * date and the suspension answer.
 */
namespace BririRa.Scadenze.Tests;

public class MotoreTests
{
    private const string U = "avv";
    private static readonly RiferimentoFascicolo Rif = RiferimentoFascicolo.Da(Sistema.Sicid, "Tribunale di Roma", "CC", "1", "2026");
    /// <summary>
    /// A field initializer, so each test instance works on its own catalogue and the in-place
    /// changes made by Attiva do not leak between tests.
    /// </summary>
    private readonly Catalogo _catalogo = CatalogoCivile.Civile();
    private readonly Motore _motore;

    public MotoreTests()
    {
        var aut = new UtenteUnico(U);
        _catalogo.ApprovaCalendario(CatalogoIniziale.CalendarioId, 1, U, aut);
        _catalogo.ApprovaPolitica(CatalogoCivile.PoliticaId, 1, U, aut);
        _motore = new Motore(_catalogo);
    }

    private Regola Attiva(string id, Action<Vincolo>? cambia = null)
    {
        var r = _catalogo.Regole.Single(x => x.Id == id);
        r.Stato = StatoEditoriale.Attiva;
        cambia?.Invoke(r.Vincolo);
        return r;
    }

    private static EventoProcessuale Evento(TipoEvento tipo, DateOnly data, bool verificato = true) => new()
    {
        Id = "ev-1", Tipo = tipo, Data = data, Soggetto = "controparte",
        Verifica = verificato ? StatoVerificaEvento.Verificato : StatoVerificaEvento.DaVerificare
    };

    /// <summary>
    /// The suspension answer defaults to "si"; null leaves the fact out, which only rules not
    /// depending on it tolerate.
    /// </summary>
    private static DatiCalcolo Dati(EventoProcessuale? evento, string? feriale = "si", int? durata = null)
    {
        var fatti = new FattiFascicolo();
        fatti.Valori["data_iscrizione"] = "15/01/2026";
        if (evento?.Data is { } d) fatti.Valori["evento.data"] = d.ToString("yyyy-MM-dd");
        if (feriale != null) fatti.Valori[CatalogoCivile.CampoSospensione] = feriale;
        return new DatiCalcolo { Fascicolo = Rif, Fatti = fatti, Evento = evento, DurataAssegnata = durata };
    }

    private DateOnly? Data(Regola r, DatiCalcolo dati, Func<string, DateOnly?>? scadenzaDi = null)
    {
        var esito = _motore.Calcola(r, dati, scadenzaDi);
        // Fails with the engine's reasons as the message, so an unexpected block shows why.
        Assert.True(esito.Stato == StatoCalcolo.Calcolato, string.Join(" ", esito.Motivi));
        return esito.Data;
    }

    [Fact]
    public void ITerminiRelativiContanoAGiorniEAMesiConOSenzaSospensione()
    {
        var appello = Attiva("CIV_APPELLO");
        var notifica = Evento(TipoEvento.Notificazione, new(2026, 7, 20));
        Assert.Equal(new DateOnly(2026, 9, 21), Data(appello, Dati(notifica, "si")));
        // From a notification on 20/07/2026 the result is 21/09 with the suspension and 19/08
        // without, the same date the next line gets from CIV_CASSAZIONE altered to 30 days with
        // suspension excluded.
        Assert.Equal(new DateOnly(2026, 8, 19), Data(appello, Dati(notifica, "NO")));
        Assert.Equal(new DateOnly(2026, 8, 19), Data(Attiva("CIV_CASSAZIONE", v => { v.Quantita = 30; v.Sospensione = ApplicabilitaSospensione.Esclusa; }), Dati(notifica, null)));

        var lungo = Attiva("CIV_APPELLO_LUNGO");
        var pubblicazione = Evento(TipoEvento.Pubblicazione, new(2026, 3, 10));
        // From publication on 10/03/2026 the long appeal falls on 10/09 without suspension and on
        // 12/10 with it.
        Assert.Equal(new DateOnly(2026, 10, 12), Data(lungo, Dati(pubblicazione, "si")));
        Assert.Equal(new DateOnly(2026, 9, 10), Data(lungo, Dati(pubblicazione, "no")));
        // arrivo al 05/08: la sospensione porta al 05/09, sabato, prorogato al lunedi'
        Assert.Equal(new DateOnly(2026, 9, 7), Data(lungo, Dati(Evento(TipoEvento.Pubblicazione, new(2026, 2, 5)), "si")));

        // These rules count backward from the hearing, giving dates earlier than the event.
        Assert.Equal(new DateOnly(2026, 10, 30), Data(Attiva("CIV_COMPARIRE"), Dati(Evento(TipoEvento.Udienza, new(2027, 3, 1)), "no")));
        var memoria = Attiva("CIV_MEMORIA_171TER_1", v => v.Sospensione = ApplicabilitaSospensione.Applicabile);
        Assert.Equal(new DateOnly(2026, 7, 21), Data(memoria, Dati(Evento(TipoEvento.Udienza, new(2026, 9, 30)), null)));
    }

    [Fact]
    public void IRisultatiBloccatiNominanoIlDatoMancante()
    {
        var appello = Attiva("CIV_APPELLO");
        var notifica = Evento(TipoEvento.Notificazione, new(2026, 7, 20));
        // An unrecognized suspension answer, a missing event, an event of the wrong type and an
        // unverified event each block with their own missing datum.
        Assert.Equal(["sospensione_feriale"], _motore.Calcola(appello, Dati(notifica, "forse")).DatiMancanti);
        Assert.Equal(["evento:Notificazione"], _motore.Calcola(appello, Dati(null)).DatiMancanti);
        Assert.Equal(["evento:Notificazione"], _motore.Calcola(appello, Dati(Evento(TipoEvento.Udienza, new(2026, 7, 20)))).DatiMancanti);
        Assert.Equal(["verifica evento"], _motore.Calcola(appello, Dati(Evento(TipoEvento.Notificazione, new(2026, 7, 20), false))).DatiMancanti);
        Assert.Equal(["evento.data"], _motore.Calcola(Attiva("CIV_CONTRORICORSO"), Dati(null)).DatiMancanti);

        var lungo = Attiva("CIV_APPELLO_LUNGO");
        var senzaIscrizione = Dati(Evento(TipoEvento.Pubblicazione, new(2026, 3, 10)));
        senzaIscrizione.Fatti.Valori.Remove("data_iscrizione");
        // Without an enrollment date the long appeal is blocked on it, and an enrollment date of
        // 2009 excludes the rule's condition.
        Assert.Equal(["data_iscrizione"], _motore.Calcola(lungo, senzaIscrizione).DatiMancanti);
        senzaIscrizione.Fatti.Valori["data_iscrizione"] = "2009-07-03";
        Assert.StartsWith("Condizione esclusa", _motore.Calcola(lungo, senzaIscrizione).Motivi.Single());

        var pregressa = Evento(TipoEvento.Notificazione, new(2022, 12, 1));
        // A notification in 2022 falls outside the rule's temporal scope; a draft rule and a
        // tributary case both block a civil computation.
        Assert.StartsWith("Regola non applicabile", _motore.Calcola(Attiva("CIV_CONTRORICORSO"), Dati(pregressa)).Motivi.Single());
        var bozza = _catalogo.Regole.Single(x => x.Id == "CIV_CASSAZIONE");
        Assert.Equal(StatoCalcolo.Bloccato, _motore.Calcola(bozza, Dati(notifica)).Stato);
        var tributario = Dati(notifica);
        tributario.Fascicolo = RiferimentoFascicolo.Da(Sistema.Ptt, "CGT Roma", "RGR", "1", "2026");
        Assert.Equal(StatoCalcolo.Bloccato, _motore.Calcola(appello, tributario).Stato);
    }

    [Fact]
    public void UnTermineAssegnatoVuoleLaDurataEntroIlMassimo()
    {
        var conclusioni = Attiva("CIV_189_CONCLUSIONI");
        var udienza = Evento(TipoEvento.Udienza, new(2026, 11, 20));
        var senza = _motore.Calcola(conclusioni, Dati(udienza));
        // Without a duration the result is blocked; 60 days gives 21/09, and 61 exceeds the
        // maximum, giving a conflict with no date.
        Assert.Equal((StatoCalcolo.Bloccato, "durata assegnata"), (senza.Stato, senza.DatiMancanti.Single()));
        Assert.Equal(new DateOnly(2026, 9, 21), Data(conclusioni, Dati(udienza, durata: 60)));
        var oltre = _motore.Calcola(conclusioni, Dati(udienza, durata: 61));
        Assert.Equal((StatoCalcolo.Conflitto, null), (oltre.Stato, oltre.Data));
    }

    [Fact]
    public void UnaDataFissaVuoleLEvidenzaENonCadeInUnFestivo()
    {
        var fissa = Attiva("CIV_APPELLO", v => v.Tipo = TipoVincolo.DataFissa);
        var dati = Dati(null);
        dati.DataPrescritta = new DateOnly(2026, 10, 9);
        // A prescribed date needs its evidence before it counts; 08/12/2026 is returned but
        // flagged as a conflict because it falls on a holiday.
        Assert.Equal(["data prescritta"], _motore.Calcola(fissa, dati).DatiMancanti);
        dati.EvidenzaDataPrescritta = new Evidenza { Citazione = "entro il 9 ottobre 2026" };
        Assert.Equal(new DateOnly(2026, 10, 9), Data(fissa, dati));
        dati.DataPrescritta = new DateOnly(2026, 12, 8);
        var festivo = _motore.Calcola(fissa, dati);
        Assert.Equal((StatoCalcolo.Conflitto, new DateOnly(2026, 12, 8)), (festivo.Stato, festivo.Data));
    }

    [Fact]
    public void UnVincoloDiFaseCadeAllUdienzaVerificata()
    {
        var fase = Attiva("CIV_MEMORIA_171TER_1", v => v.Tipo = TipoVincolo.VincoloDiFase);
        // The phase constraint takes the verified hearing date itself, and an unverified hearing
        // blocks on "udienza".
        Assert.Equal(new DateOnly(2026, 9, 30), Data(fase, Dati(Evento(TipoEvento.Udienza, new(2026, 9, 30)))));
        Assert.Equal(["udienza"], _motore.Calcola(fase, Dati(Evento(TipoEvento.Udienza, new(2026, 9, 30), false))).DatiMancanti);
    }

    [Fact]
    public void UnaRegolaDipendenteContaDallaScadenzaConfermataDellAltra()
    {
        var dipendente = Attiva("CIV_APPELLO", v => v.DipendeDaRegola = "CIV_CASSAZIONE");
        // The dependent rule counts from the date the callback returns, 15/06 giving 15/07; a
        // callback returning null blocks on that rule's deadline, and mutual dependency stops with
        // a circular dependency reason.
        Assert.Equal(new DateOnly(2026, 7, 15), Data(dipendente, Dati(null), id => id == "CIV_CASSAZIONE" ? new DateOnly(2026, 6, 15) : null));
        Assert.Equal(["scadenza:CIV_CASSAZIONE"], _motore.Calcola(dipendente, Dati(null), _ => null).DatiMancanti);
        _catalogo.Regole.Single(x => x.Id == "CIV_CASSAZIONE").Vincolo.DipendeDaRegola = "CIV_APPELLO";
        Assert.StartsWith("Dipendenza circolare", _motore.Calcola(dipendente, Dati(null), _ => new DateOnly(2026, 6, 15)).Motivi.Single());
    }

    [Fact]
    public void LImprontaDegliInputCambiaSoloSeCambiaUnInput()
    {
        var appello = Attiva("CIV_APPELLO");
        string Impronta(DatiCalcolo d) => _motore.Calcola(appello, d).ImprontaInput;
        var primo = Dati(Evento(TipoEvento.Notificazione, new(2026, 7, 20)));
        var inverso = new DatiCalcolo { Fascicolo = Rif, Evento = Evento(TipoEvento.Notificazione, new(2026, 7, 20)) };
        // Reversing the insertion order of the facts leaves the fingerprint unchanged, while
        // changing the event date, the suspension answer or the date of the rule depended on
        // changes it.
        foreach (var (k, v) in primo.Fatti.Valori.Reverse()) inverso.Fatti.Valori[k] = v;
        Assert.Equal(Impronta(primo), Impronta(inverso));
        Assert.NotEqual(Impronta(primo), Impronta(Dati(Evento(TipoEvento.Notificazione, new(2026, 7, 21)))));
        Assert.NotEqual(Impronta(primo), Impronta(Dati(Evento(TipoEvento.Notificazione, new(2026, 7, 20)), "no")));
        var dipendente = Attiva("CIV_APPELLO", v => v.DipendeDaRegola = "CIV_CASSAZIONE");
        Assert.NotEqual(_motore.Calcola(dipendente, Dati(null), _ => new DateOnly(2026, 6, 15)).ImprontaInput,
            _motore.Calcola(dipendente, Dati(null), _ => new DateOnly(2026, 6, 16)).ImprontaInput);
    }
}
