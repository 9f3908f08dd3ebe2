/*
 * Drives Scadenzario through a ServizioApp approved for the civil system, using one case reference
 * and one user, and checks the proposals, events, documents and agenda entries that come out.
 * xUnit builds a new instance for every test, so each one starts from its own approved app and
 * shares no state with the others. The helpers seed the two case facts, acquire text documents and
 * create an appeal term before the assertions run. Most mutating calls take the proposal's current
 * Revisione, and a value read before a change is refused afterwards.
 */
namespace BririRa.Scadenze.Tests;

public class ScadenzarioTests : ConCartella
{
    /// <summary>
    /// The one user behind every call except in the last test, where a different user is refused
    /// access to the same case.
    /// </summary>
    private const string U = "avv";
    private readonly ServizioApp _app;
    private readonly Scadenzario _s;
    /// <summary>
    /// Field initializers run before the constructor body, so this reference is built without _app.
    /// It is the case that all helpers and tests act on.
    /// </summary>
    private readonly RiferimentoFascicolo _rif = Fascicolo(Sistema.Sicid).Rif;
    private static readonly DateOnly Notifica = new(2026, 6, 15);

    public ScadenzarioTests()
    {
        _app = Approvato(Sistema.Sicid);
        _s = _app.Scadenzario;
    }

    /// <summary>
    /// Sets the two facts that the civil rules ask for. Without the suspension fact, an appeal
    /// proposal lists CatalogoCivile.CampoSospensione as missing data and has no date, as the
    /// fact-change test shows.
    /// </summary>
    private void FattiCompleti()
    {
        _s.ImpostaFatto(U, _rif, "sospensione_feriale", "si");
        _s.ImpostaFatto(U, _rif, "data_iscrizione", "15/01/2026");
    }

    /// <summary>
    /// The same string is passed as the file bytes and as the read text, with a complete reading.
    /// The flag that says whether the document is new is dropped, because callers need only the
    /// document.
    /// </summary>
    private DocumentoAcquisito Documento(string testo, RiferimentoFascicolo? rif = null) =>
        _s.AcquisisciDocumento(U, rif ?? _rif, "atto.pdf", System.Text.Encoding.UTF8.GetBytes(testo), "pec", testo,
            EsitoLettura.Completa, false, "pdf").documento;

    /// <summary>
    /// The single piece of evidence is located by Evidenza.Trova, which throws when the quotation
    /// is absent. Every citation passed here must therefore appear literally in the document text.
    /// </summary>
    private static CandidatoEstratto Candidato(DocumentoAcquisito doc, string citazione, DateOnly? data = null,
        TipoVincolo vincolo = TipoVincolo.DataFissa) =>
        new() { Attivita = "Deposito note", Vincolo = vincolo, DataEspressa = data, Evidenze = [Evidenza.Trova(doc, citazione, "test")] };

    /// <summary>Appello dalla notifica del 15/06/2026: trenta giorni, 15/07/2026.</summary>
    private Proposta Appello(DateOnly? notifica = null)
    {
        // The facts are set first so that the new term gets a computed date instead of waiting on
        // missing data.
        FattiCompleti();
        return _s.NuovoTermine(U, _rif, "CIV_APPELLO", notifica ?? Notifica, "controparte");
    }

    /// <summary>
    /// Scrivi always throws. Pubblica is expected to catch the failure, return false and store the
    /// exception message as the proposal's ErroreCalendario.
    /// </summary>
    private sealed class DestinazioneGuasta : ICalendarioDestinazione
    {
        public void Scrivi(VoceAgenda voce) => throw new IOException("calendario non raggiungibile");
        public void Elimina(string chiave) { }
    }

    [Fact]
    public void LoStessoFileEUnSoloDocumentoEUnTestoNuovoUnaVersione()
    {
        var file = "decreto"u8.ToArray();
        // Acquiring the same bytes twice returns the same document object with the new flag false.
        var (doc, nuovo) = _s.AcquisisciDocumento(U, _rif, "d.pdf", file, "pec", "Testo", EsitoLettura.Completa, false, "pdf");
        var (stesso, ancoraNuovo) = _s.AcquisisciDocumento(U, _rif, "d.pdf", file, "pec", "Testo", EsitoLettura.Completa, false, "pdf");
        Assert.True(nuovo);
        Assert.False(ancoraNuovo);
        Assert.Same(doc, stesso);
        // Same bytes but different text and an OCR reading. The test expects a second text version
        // on the existing document, not a second document, so identity follows the file content.
        _s.AcquisisciDocumento(U, _rif, "d.pdf", file, "pec", "Testo riletto", EsitoLettura.Completa, true, "ocr");
        Assert.Equal(2, doc.TestoCorrente!.Versione);
        Assert.Equal("Testo riletto", doc.TestoCorrente.Testo);
        Assert.Single(_app.Archivio.Documenti);
    }

    [Fact]
    public void LEstrazioneHaIdStabiliEDateDiverseSonoInConflittoFinoAllEsclusione()
    {
        // Two dates for the same activity in one text give two candidates that contradict each
        // other.
        var doc = Documento("Deposito entro il 10/10/2026. Altrove: entro il 12/10/2026.");
        var prima = _s.RegistraEstrazione(U, doc.Id, [Candidato(doc, "entro il 10/10/2026", new(2026, 10, 10))]).Single();
        // Registering an identical candidate again returns the same proposal instance rather than
        // a duplicate.
        Assert.Same(prima, _s.RegistraEstrazione(U, doc.Id, [Candidato(doc, "entro il 10/10/2026", new(2026, 10, 10))]).Single());
        Assert.Equal(EsitoEstrazione.ConCandidati, doc.Estrazione);

        // Same activity, different expressed date. Both proposals are now marked InConflitto with
        // each other.
        var seconda = _s.RegistraEstrazione(U, doc.Id, [Candidato(doc, "entro il 12/10/2026", new(2026, 10, 12))]).Single();
        Assert.Equal(2, _app.Archivio.Proposte.Count);
        Assert.Equal(StatoIstruttoria.InConflitto, prima.Istruttoria);
        Assert.Equal(StatoIstruttoria.InConflitto, seconda.Istruttoria);

        // Excluding one side clears the conflict list of the other. Exclusion needs a non-blank
        // reason.
        _s.Rivedi(U, seconda.Id, seconda.Revisione, Decisione.Escludi, "data letta male");
        Assert.Empty(prima.Conflitti);
        Assert.NotEqual(StatoIstruttoria.InConflitto, prima.Istruttoria);
        // Excluding the remaining proposal leaves the first excluded one excluded; nothing is
        // revived.
        _s.Rivedi(U, prima.Id, prima.Revisione, Decisione.Escludi, "non dovuto");
        Assert.Equal(StatoIstruttoria.Esclusa, seconda.Istruttoria);
    }

    [Fact]
    public void LeEvidenzeNonCorrispondentiODiAltriFascicoliSonoRifiutate()
    {
        var doc = Documento("Deposito entro il 10/10/2026.");
        // The offset and length select "Deposito" in the text, but the quotation claims another
        // word, so the mismatch must be rejected.
        var falsa = new CandidatoEstratto
        {
            Attivita = "Deposito", Evidenze = [new Evidenza { DocumentoId = doc.Id, VersioneTesto = 1, Inizio = 0, Lunghezza = 8, Citazione = "Udienza" }]
        };
        Assert.Throws<ErroreScadenze>(() => _s.RegistraEstrazione(U, doc.Id, [falsa]));
        // A candidate with no evidence at all is also refused.
        Assert.Throws<ErroreScadenze>(() => _s.RegistraEstrazione(U, doc.Id, [new CandidatoEstratto { Attivita = "Senza prova" }]));
        // A case that differs only in Numero: evidence taken from its document cannot support a
        // candidate for doc.
        var altro = Documento("Deposito entro il 10/10/2026.", (Fascicolo(Sistema.Sicid) with { Numero = "200" }).Rif);
        Assert.Throws<ErroreScadenze>(() => _s.RegistraEstrazione(U, doc.Id, [Candidato(altro, "entro il 10/10/2026")]));
        // None of the refused registrations leaves a proposal behind.
        Assert.Empty(_app.Archivio.Proposte);
        Assert.Throws<ErroreScadenze>(() => Evidenza.Trova(doc, "non c'e'", "test"));
    }

    [Fact]
    public void UnEventoConOraVuoleIlFusoELoStessoEventoEUnoSolo()
    {
        var doc = Documento("Udienza del 20/11/2026 ore 10:00.");
        // Builds the same event on each call; only the time zone changes.
        EventoProcessuale Udienza(string? fuso) => new()
        {
            Tipo = TipoEvento.Udienza, Soggetto = "tutte le parti", Data = new(2026, 11, 20), Ora = new(10, 0), Fuso = fuso,
            Evidenze = [Evidenza.Trova(doc, "Udienza del 20/11/2026", "test")]
        };
        // An event with a time but no time zone is refused.
        Assert.Throws<ErroreScadenze>(() => _s.AggiungiEvento(U, _rif, Udienza(null)));
        var (ev, nuovo) = _s.AggiungiEvento(U, _rif, Udienza("Europe/Rome"));
        var (stesso, ancora) = _s.AggiungiEvento(U, _rif, Udienza("Europe/Rome"));
        Assert.True(nuovo);
        Assert.False(ancora);
        Assert.Same(ev, stesso);
        // Events added directly start unverified, unlike the notification event that NuovoTermine
        // records as verified.
        Assert.Equal(StatoVerificaEvento.DaVerificare, ev.Verifica);
    }

    [Fact]
    public void UnTermineAssegnatoSiCompletaPassoPassoEOltreIlMassimoEInConflitto()
    {
        FattiCompleti();
        var doc = Documento("Rinvia all'udienza del 20/11/2026 e assegna termine di giorni 60 per le conclusioni.");
        // An assigned-term constraint with the party as obligated subject is classified as a
        // probable preclusion.
        var candidato = Candidato(doc, "assegna termine di giorni 60", vincolo: TipoVincolo.TermineDaAssegnare);
        candidato.Obbligato = SoggettoObbligato.Parte;
        var p = _s.RegistraEstrazione(U, doc.Id, [candidato]).Single();
        Assert.Equal(TipoProposta.PreclusioneProbabile, p.Tipo);
        _s.ImpostaRegola(U, p.Id, p.Revisione, "CIV_189_CONCLUSIONI");
        // After the rule is chosen, the missing data advance one step at a time: the assigned
        // duration, then the hearing event, then its verification.
        Assert.Equal(["durata assegnata"], p.Esito!.DatiMancanti);
        _s.ImpostaDurataAssegnata(U, p.Id, p.Revisione, 60, Evidenza.Trova(doc, "assegna termine di giorni 60", "test"));
        Assert.Equal(["evento:Udienza"], p.Esito.DatiMancanti);

        // This event has no time, so it needs no time zone.
        var (ev, _) = _s.AggiungiEvento(U, _rif, new EventoProcessuale
        {
            Tipo = TipoEvento.Udienza, Soggetto = "tutte le parti", Data = new(2026, 11, 20),
            Evidenze = [Evidenza.Trova(doc, "udienza del 20/11/2026", "test")]
        });
        _s.CollegaEvento(U, p.Id, p.Revisione, ev.Id);
        Assert.Equal(["verifica evento"], p.Esito.DatiMancanti);
        _s.VerificaEvento(U, ev.Id);
        Assert.Equal(StatoIstruttoria.ProntaPerRevisione, p.Istruttoria);
        // Sixty days counted back from the linked hearing give this date.
        Assert.Equal(new DateOnly(2026, 9, 21), p.Data);

        // A declared duration of 90 contradicts the assigned 60, so the proposal becomes
        // InConflitto and loses its date.
        _s.ImpostaDurataDichiarata(U, p.Id, p.Revisione, 90, "ordinanza del 01/06/2026");
        Assert.Equal(StatoIstruttoria.InConflitto, p.Istruttoria);
        Assert.Null(p.Data);
        // A zero duration with an empty source is refused.
        Assert.Throws<ErroreScadenze>(() => _s.ImpostaDurataDichiarata(U, p.Id, p.Revisione, 0, ""));
    }

    [Fact]
    public void UnFattoCambiatoRivalutaLeAperteEMandaInRevisioneLeConfermate()
    {
        // No facts set yet, so the suspension field is reported as missing.
        var p = _s.NuovoTermine(U, _rif, "CIV_APPELLO", Notifica, "controparte");
        Assert.Equal([CatalogoCivile.CampoSospensione], p.Esito!.DatiMancanti);
        // Setting a fact recomputes open proposals at once; thirty days from the notification
        // gives the date checked next.
        _s.ImpostaFatto(U, _rif, "sospensione_feriale", "si");
        Assert.Equal(new DateOnly(2026, 7, 15), p.Data);
        _s.Rivedi(U, p.Id, p.Revisione, Decisione.Conferma);
        // Once confirmed, a fact change keeps the confirmation but marks the proposal DaRivedere.
        // A new confirmation is refused until Ricalcola puts it back into review.
        _s.ImpostaFatto(U, _rif, "sospensione_feriale", "no");
        Assert.Equal(StatoIstruttoria.Confermata, p.Istruttoria);
        Assert.Equal(Validita.DaRivedere, p.Validita);
        Assert.Throws<ErroreScadenze>(() => _s.Rivedi(U, p.Id, p.Revisione, Decisione.Conferma));
        _s.Ricalcola(U, p.Id);
        Assert.Equal((Validita.Corrente, StatoIstruttoria.ProntaPerRevisione), (p.Validita, p.Istruttoria));
    }

    [Fact]
    public void UnNuovoTermineRegistraLEventoVerificatoERifiutaIDatiSbagliati()
    {
        var p = Appello();
        // NuovoTermine records a notification event and links it to the proposal.
        var ev = _app.Archivio.Eventi.Single(e => e.Id == p.EventiIds.Single());
        Assert.Equal((TipoEvento.Notificazione, StatoVerificaEvento.Verificato), (ev.Tipo, ev.Verifica));
        Assert.Equal(new DateOnly(2026, 7, 15), p.Data);
        // Repeating the same arguments returns the existing proposal.
        Assert.Same(p, _s.NuovoTermine(U, _rif, "CIV_APPELLO", Notifica, "controparte"));
        // Refused: a blank subject, a tributary rule on a civil case, and a case of the other
        // system.
        Assert.Throws<ErroreScadenze>(() => _s.NuovoTermine(U, _rif, "CIV_APPELLO", Notifica, " "));
        Assert.Throws<ErroreScadenze>(() => _s.NuovoTermine(U, _rif, "TRIB_APPELLO", Notifica, "controparte"));
        Assert.Throws<ErroreScadenze>(() => _s.NuovoTermine(U, Fascicolo(Sistema.Ptt).Rif, "CIV_APPELLO", Notifica, "controparte"));
    }

    [Fact]
    public void LaRevisioneChiedeRevisioneVistaPropostaProntaEMotivi()
    {
        var p = Appello();
        // A stale revision number is refused.
        Assert.Throws<ErroreScadenze>(() => _s.Rivedi(U, p.Id, p.Revisione - 1, Decisione.Conferma));
        Assert.Throws<ErroreScadenze>(() => _s.Rivedi(U, p.Id, p.Revisione, Decisione.Escludi, " "));
        // This rule has no assigned duration yet, so the proposal is not ready and cannot be
        // confirmed.
        var incompleta = _s.NuovoTermine(U, _rif, "CIV_189_CONCLUSIONI", new(2026, 11, 20), "tutte le parti");
        Assert.Throws<ErroreScadenze>(() => _s.Rivedi(U, incompleta.Id, incompleta.Revisione, Decisione.Conferma));

        Assert.Throws<ErroreScadenze>(() => _s.CorreggiManualmente(U, p.Id, p.Revisione, new(2026, 7, 10), ""));
        // A manual correction needs a reason, replaces the date and flags DaCorrezioneManuale.
        _s.CorreggiManualmente(U, p.Id, p.Revisione, new(2026, 7, 10), "notifica anticipata");
        Assert.Equal((new DateOnly(2026, 7, 10), true), (p.Data, p.DaCorrezioneManuale));
        _s.Rivedi(U, p.Id, p.Revisione, Decisione.Escludi, "non si impugna");
        // Reactivating an excluded proposal, with a reason, returns it to review.
        _s.Riattiva(U, p.Id, "si impugna");
        Assert.Equal(StatoIstruttoria.ProntaPerRevisione, p.Istruttoria);

        // Manual entries need a reason and are ready for review as soon as they are created.
        var manuale = _s.InserisciManuale(U, _rif, "Pagamento contributo", new(2026, 7, 1), "accordo tra le parti");
        Assert.Equal((TipoProposta.Manuale, StatoIstruttoria.ProntaPerRevisione), (manuale.Tipo, manuale.Istruttoria));
        Assert.Throws<ErroreScadenze>(() => _s.InserisciManuale(U, _rif, "Senza motivo", new(2026, 7, 1), ""));
        // Both dates fall before the cutoff. The result is sorted here so that the check does not
        // depend on return order.
        Assert.Equal([manuale, p], _s.Trascorse(U, new DateOnly(2026, 8, 1)).OrderBy(x => x.Data));
        // Marking it done removes it from the overdue list.
        _s.SegnaEseguita(U, manuale.Id, "ricevuta del 30/06");
        Assert.Equal([p], _s.Trascorse(U, new DateOnly(2026, 8, 1)));
    }

    [Fact]
    public void PubblicareScriveNellAgendaENelCalendarioETogliereVuoleIlMotivo()
    {
        var p = Appello();
        // An unconfirmed proposal cannot be published.
        Assert.Throws<ErroreScadenze>(() => _s.Pubblica(U, p.Id, _app.Agenda));
        Assert.True(_s.ConfermaEInserisci(U, p.Id, p.Revisione, _app.Agenda));
        var interno = new CalendarioInterno();
        // The internal calendar stores the event under the same key as the agenda entry.
        Assert.True(_s.Pubblica(U, p.Id, interno));
        var voce = Assert.Single(_s.VociAgenda(U));
        Assert.Equal((new DateOnly(2026, 7, 15), "APPELLO", "CIV_APPELLO"), (voce.Data, voce.NomeBreve, voce.RegolaId));
        Assert.Equal(voce.Chiave, interno.Eventi.Single().Key);
        Assert.Equal(StatoCalendario.Pubblicato, p.Calendario);

        // Removal needs a reason and is done separately for each destination.
        Assert.Throws<ErroreScadenze>(() => _s.TogliDallAgenda(U, p.Id, _app.Agenda, ""));
        _s.TogliDallAgenda(U, p.Id, _app.Agenda, "termine rinunciato");
        _s.TogliDallAgenda(U, p.Id, interno, "termine rinunciato");
        Assert.Empty(_s.VociAgenda(U));
        Assert.Empty(interno.Eventi);

        // A failing destination makes Pubblica return false and records the state and message
        // instead of throwing.
        Assert.False(_s.Pubblica(U, p.Id, new DestinazioneGuasta()));
        Assert.Equal((StatoCalendario.ErroreSincronizzazione, "calendario non raggiungibile"), (p.Calendario, p.ErroreCalendario));
    }

    [Fact]
    public void InvalidareUnEventoMandaInRevisioneITerminiFuturiESegnalaITrascorsi()
    {
        var futuro = Appello();
        // A cassation term from an earlier notification whose computed date is already past the
        // invalidation date used below.
        var trascorso = _s.NuovoTermine(U, _rif, "CIV_CASSAZIONE", new(2026, 3, 2), "controparte");
        foreach (var p in new[] { futuro, trascorso }) _s.ConfermaEInserisci(U, p.Id, p.Revisione, _app.Agenda);
        Assert.Equal(new DateOnly(2026, 5, 4), trascorso.Data);

        // Invalidating the event behind a future term sends it to review and flags its agenda
        // entry.
        _s.InvalidaAMonte(U, futuro.EventiIds.Single(), "notifica nulla", new DateOnly(2026, 6, 20));
        Assert.Equal(Validita.DaRivedere, futuro.Validita);
        Assert.True(_s.VociAgenda(U).Single(v => v.PropostaId == futuro.Id).DaRivedere);

        // For a term already past, validity stays Corrente and only a history entry with action
        // segnalazione is added.
        _s.InvalidaAMonte(U, trascorso.EventiIds.Single(), "notifica nulla", new DateOnly(2026, 6, 20));
        Assert.Equal(Validita.Corrente, trascorso.Validita);
        Assert.Equal("segnalazione", trascorso.Storico.Last().Azione);
    }

    [Fact]
    public void UnaNuovaVersioneDellaRegolaMandaInRevisioneICalcoliVecchi()
    {
        var p = Appello();
        // A fresh copy of the standard rule gets version 2 and a quantity of 31. It has to be
        // added, approved and activated before the rule change is seen.
        var v2 = CatalogoCivile.Civile().Regole.Single(r => r.Id == "CIV_APPELLO");
        v2.Versione = 2;
        v2.Vincolo.Quantita = 31;
        _app.Catalogo.Aggiungi(v2);
        _app.Catalogo.Approva("CIV_APPELLO", 2, U, _app.Aut);
        _app.Catalogo.Attiva("CIV_APPELLO", 2, U, _app.Aut);
        // Reports the proposals computed with the old version and marks them for review.
        Assert.Equal([p], _s.SegnalaCambioRegola(U, "CIV_APPELLO"));
        Assert.Equal(Validita.DaRivedere, p.Validita);
        _s.Ricalcola(U, p.Id);
        // Recalculation records the rule as id@version, and one more day of quantity moves the
        // date by one day.
        Assert.Equal(("CIV_APPELLO@2", new DateOnly(2026, 7, 16)), (p.Esito!.Regola, p.Data));
    }

    [Fact]
    public void LaCodaMetteInTestaISenzaDataEIVicini()
    {
        // A later notification gives a date outside the weekly window at the queue's reference
        // date.
        var lontano = Appello(new DateOnly(2026, 9, 1));
        var vicino = Appello();
        var senzaData = _s.NuovoTermine(U, _rif, "CIV_189_CONCLUSIONI", new(2026, 11, 20), "tutte le parti");
        var coda = _s.CodaDaConfermare(U, new DateOnly(2026, 7, 10));
        // Expected order: the near dated term, then the undated one, then the far term. Only the
        // first two are flagged as within the window.
        Assert.Equal([vicino, senzaData, lontano], coda.Select(x => x.proposta));
        Assert.Equal([true, true, false], coda.Select(x => x.entroInSettimane));
    }

    [Fact]
    public void UnAltroUtenteNonLeggeNeModificaIlFascicolo()
    {
        var p = Appello();
        // Another user can neither read nor change the case, and gets an empty queue rather than
        // an error.
        Assert.Throws<ErroreScadenze>(() => _s.DelFascicolo("intruso", _rif));
        Assert.Throws<ErroreScadenze>(() => _s.ImpostaFatto("intruso", _rif, "sospensione_feriale", "no"));
        Assert.Throws<ErroreScadenze>(() => _s.Rivedi("intruso", p.Id, p.Revisione, Decisione.Conferma));
        Assert.Empty(_s.CodaDaConfermare("intruso", Notifica));
        Assert.Single(_s.DelFascicolo(U, _rif));
    }
}
