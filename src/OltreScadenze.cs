using System.Text.Json;
using System.Text.Json.Serialization;

namespace BririRa.Scadenze;

/*
 * ═══════════════════════════════════════════════════════════════════════
 * OLTRESCADENZE — la lente aggiuntiva, assemblata
 * ═══════════════════════════════════════════════════════════════════════
 *
 * Quattro lenti, nessuna nuova, nessuna riscrittura:
 *
 *   dove (provenienza)  ←  ArchivioScadenze, Proposta
 *   come (motore)       →  Motore
 *   quando (calendario) →  ICalendarioDestinazione esterno, adattatori, esportazione pura
 *   chi  (persone)      →  originario = accesso al fascicolo
 *                          proposta/revisione = qualsiasi operatore del gruppo
 *                          conferma = attore umano autorizzato del gruppo
 *                          regole globali = titolare/coordinatore
 *
 * Quest'ultima è il correttivo principale: BririRa include scadenze
 * amministrative, fiscali, previdenziali, compliance, PNRR, HR; nessuna regola
 * può assumere primato assoluto dell'avvocato né un modello unico di assistente.
 * L'IA è adattatore o diagnostica: mai verità giuridica. Tre gesti distinti.
 * Nessuna mutazione licenziata dal solo algoritmo. La conferma è un atto
 * soggettivo: niente bit "Provvedimento passato in giudicato", "Notifica
 * eseguita", "Capacità a testimoniare" — quei fatti compaiono come condizioni
 * da dichiarare, e il giorno attende se non lo sono.
 */

#region provenienza

/// <summary>Da dove viene una scadenza registrata. Intervallo temporale, mai pronostico.</summary>
public sealed class VoceAgenda
{
    /// <summary>Chiave deterministica: stesso fascicolo·obbligato·regola porta la stessa chiave.</summary>
    public string    Chiave        { get; set; } = "";
    public string    PropostaId    { get; set; } = "";
    public DateOnly  Data          { get; set; }
    /// <summary>
    /// Unlike the other strings, this has no initializer and stays null until assigned.
    /// </summary>
    public string    RegolaId      { get; set; }
    public DateOnly? Udienza       { get; set; }
    public TimeOnly? OraUdienza    { get; set; }
    public SoggettoObbligato Obbligato { get; set; }
    /// <summary>Chiave-fascicolo del nuovo modello.</summary>
    public string    ChiaveArchivio { get; set; } = "";
    public string    ChiaveFascicolo { get; set; } = "";
    /// <summary>Famiglia professionale; valori consigliati: giudiziario/amministrativo/fiscale/previdenziale/HR/compliance/PNRR. Il valore è dichiarativo e non è un enum chiuso.</summary>
    public string    Attivita      { get; set; } = "";
    public Sistema   Sistema       { get; set; }
    public string    NomeBreve     { get; set; } = "";
    public string    Codice        { get; set; } = "";
    /// <summary>Testo presentato in vista; se una chiave istituzionale non è risolta qui resta visibile la chiave, non un'etichetta inventata.</summary>
    public string    Descrizione   { get; set; } = "";
    public bool      Manuale       { get; set; }
    public int       Revisione     { get; set; }
    public DateTimeOffset ConfermataIl { get; set; }
    public string    ConfermataDa  { get; set; } = "";
    /// <summary>Alla conferma di nuove informazioni la voce non perde l'identità né lo storico: viene contrassegnata da rivedere, salvo al calcolo sia uguale.</summary>
    public bool      DaRivedere    { get; set; }
}

/// <summary>ICalendarioDestinazione su un archivio: registra le voci nell'agenda dell'archivio, una per chiave.</summary>
public sealed class AgendaArchivio : ICalendarioDestinazione
{
    private readonly ArchivioScadenze _archivio;
    public AgendaArchivio(ArchivioScadenze archivio) { _archivio = archivio; }

    public void Scrivi(VoceAgenda v)
    {
        // Removing every entry with the same key before adding keeps at most one voce per Chiave
        // and puts the new one in place of the old. Adding first would let the RemoveAll delete
        // the new entry too.
        _archivio.Agenda.RemoveAll(x => x.Chiave == v.Chiave);
        _archivio.Agenda.Add(v);
    }

    /// <summary>
    /// An absent key matches nothing and the agenda stays unchanged, the same as in
    /// CalendarioInterno.
    /// </summary>
    public void Elimina(string chiave) => _archivio.Agenda.RemoveAll(x => x.Chiave == chiave);
}
#endregion
#region fascicolo portabile

/// <summary>Una seduta di udienza esposta da un dossier o da una fonte determinata.</summary>
public sealed record UdienzaRegistro(DateOnly Data, TimeOnly? Ora, string Testo, string Tipo = "", string Esito = "");

/// <summary>
/// Dati di navigazione passati dall'integrazione: etichette, udienze e scadenze
/// già note nel pacchetto, da cui l'estrattore calcola le proprie proposte.
/// </summary>
public sealed record DatiFascicolo(Sistema Sistema, string Corte, string Registro, string Numero, string Anno,
    string Parti, string Depositato, IReadOnlyList<UdienzaRegistro> Udienze,
    IReadOnlyList<EventoStorico>? Storico = null, IReadOnlyList<EventoStorico>? ScadenzeRegistro = null,
    string Rito = "")
{
    /// <summary>
    /// Computed on every read rather than stored, so a copy made with a `with` expression gets a
    /// key that matches its changed fields.
    /// </summary>
    public RiferimentoFascicolo Rif    => RiferimentoFascicolo.Da(Sistema, Corte, Registro, Numero, Anno);
    public string               Chiave => Rif.Chiave;
}
#endregion
#region accesso: un titolare, molti operatori

/// <summary>
/// Autorizzazione per un solo utente: soltanto il titolare può leggere,
/// confermare e approvare le regole.
/// </summary>
public sealed class UtenteUnico : IAutorizzazioni
{
    private readonly string _titolare;
    public UtenteUnico(string titolare) { _titolare = titolare; }

    /// <summary>
    /// Ordinal, case-sensitive comparison. chiaveArchivio is ignored, so the titolare passes for
    /// every archive and every other user fails for all of them.
    /// </summary>
    public bool PuoLeggere      (string utente, string chiaveArchivio) => utente == _titolare;
    public bool PuoConfermare   (string utente, string chiaveArchivio) => utente == _titolare;
    public bool PuoApprovareRegole(string utente)                     => utente == _titolare;
}
#endregion
#region esportazione prudente verso il calendario

/// <summary>
/// Destinazione interna dell'applicazione: per casi di prova e integrazione.
/// Una chiave file, un adapter CalDAV, un client Outlook/OAuth stanno ciascuno
/// per sé fuori dal motore. Esportare non conferma mai, non scrive nell'archivio.
/// </summary>
public sealed class CalendarioInterno : ICalendarioDestinazione
{
    /// <summary>
    /// Keyed by Chiave, so the same one-voce-per-key rule holds here as in AgendaArchivio.
    /// </summary>
    public Dictionary<string, VoceAgenda> Eventi { get; } = new();

    /// <summary>
    /// The indexer replaces an existing entry with the same Chiave. Dictionary.Add would throw on a
    /// duplicate instead.
    /// </summary>
    public void Scrivi(VoceAgenda voce) => Eventi[voce.Chiave] = voce;
    /// <summary>
    /// Removing a key that is not present just returns false, so deleting an unknown voce is a
    /// no-op.
    /// </summary>
    public void Elimina(string chiave)  => Eventi.Remove(chiave);
}
#endregion
#region estrazione: la fonte è intoccabile

/// <summary>
/// Un candidato ricavato da una fonte determinata. Non è una regola approvata.
/// Claim/teorica/esame/avviso sono notifiche, non istanze dell'evento: da qui il
/// candidato porta EventoIniziale, mai un pronostico futuro. Un'etichetta nel
/// PDF non basta: ogni campo compilato porta con sé l'Evidenza.
/// </summary>
public sealed class CandidatoEstratto
{
    public string Attivita { get; set; } = "";
    public SoggettoObbligato Obbligato { get; set; }
    public TipoVincolo Vincolo { get; set; }
    /// <summary>
    /// Nullable so that a duration the source does not state is not confused with zero.
    /// </summary>
    public int? Durata { get; set; }
    public Unita Unita { get; set; }
    /// <summary>Evento iniziale del calcolo per una decorrenza tecnica prevista, se noto.</summary>
    public TipoEvento? EventoIniziale { get; set; }
    /// <summary>Data già espressa in fonte, tipicamente l'evento iniziale.</summary>
    public DateOnly? DataEspressa { get; set; }
    /// <summary>Chiave di una regola nota; null finché il codice non la riconosce.</summary>
    public string? RegolaSuggerita { get; set; }
    /// <summary>
    /// Starts as an empty list, never null, so evidence can be appended without a check.
    /// </summary>
    public List<Evidenza> Evidenze { get; set; } = new();
}
#endregion
