/*
 * Defines the persisted state for tracking deadlines per case file: the state enums, the case
 * reference and its keys, the archive serialized as one JSON file, and the proposal, confirmation,
 * document, evidence and procedural-event records the archive holds. A proposal carries its
 * computed outcome, any manual correction and its calendar publication state. Its Data gives the
 * correction precedence over the computed date. Evidence pins a proposal or event to an exact span
 * of one numbered text version of a document, and CorrispondeA checks that span against a given
 * version. An event's logical identity is a hash, so the same event read twice gets the same
 * identity.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace BririRa.Scadenze;

/// <summary>Registro di provenienza del fascicolo: SICID (civile) o PTT (tributario).</summary>
public enum Sistema { Sicid, Ptt }
public enum StatoIstruttoria { Estratta, Incompleta, ProntaPerRevisione, InConflitto, Confermata, Esclusa }
public enum Validita { Corrente, DaRivedere }
public enum StatoCalendario { NonPubblicato, Pubblicato, AggiornamentoNecessario, ErroreSincronizzazione }
public enum StatoEsecuzione { DaEseguire, Eseguita, NonEseguibile }
public enum TipoProposta { TerminePossibile, PreclusioneProbabile, DataPrescritta, VincoloDiFase, Monitoraggio, Manuale }
public enum StatoVerificaEvento { DaVerificare, Verificato, Contestato }
public enum Decisione { Conferma, Escludi }
public enum EsitoLettura { Completa, Illeggibile }
public enum EsitoEstrazione { ConCandidati, Vuota, TestoNonLeggibile }

/// <summary>
/// Read and confirm permissions are checked per user and archive key, while rule approval depends
/// on the user alone.
/// </summary>
public interface IAutorizzazioni
{
    bool PuoLeggere(string utente, string chiaveArchivio);
    bool PuoConfermare(string utente, string chiaveArchivio);
    bool PuoApprovareRegole(string utente);
}

/// <summary>Calendario esterno su cui si pubblicano le voci, una per chiave.</summary>
public interface ICalendarioDestinazione
{
    void Scrivi(VoceAgenda voce);
    void Elimina(string chiave);
}

/// <summary>Fascicolo: Chiave e' "corte|registro|numero|anno", ChiaveArchivio vi premette il sistema.</summary>
public sealed record RiferimentoFascicolo(Sistema Sistema, string Chiave, string Rg, string Corte)
{
    /// <summary>
    /// The system enum name prefixes the key, e.g. "Sicid:Tribunale di Roma|CC|1|2026";
    /// DaChiaveArchivio parses exactly this shape back.
    /// </summary>
    public string ChiaveArchivio => $"{Sistema}:{Chiave}";
    /// <summary>
    /// Only Ptt maps to the tributary jurisdiction; every other system value is civil.
    /// </summary>
    public Giurisdizione Giurisdizione => Sistema == Sistema.Ptt ? Giurisdizione.Tributaria : Giurisdizione.Civile;

    /// <summary>
    /// Every part is trimmed before joining, so " CC " and "CC" give the same key; Rg is
    /// "numero/anno", e.g. numero " 1" and anno "2026" give "1/2026".
    /// </summary>
    public static RiferimentoFascicolo Da(Sistema sistema, string corte, string registro, string numero, string anno) =>
        new(sistema, string.Join("|", corte.Trim(), registro.Trim(), numero.Trim(), anno.Trim()),
            $"{numero.Trim()}/{anno.Trim()}", corte.Trim());

    public static RiferimentoFascicolo DaChiaveArchivio(string chiaveArchivio, string rg)
    {
        // Splits at the first colon only, so later colons stay inside Chiave; a string without a
        // colon makes parti[1] throw, and an unknown system name makes Enum.Parse throw.
        var parti = chiaveArchivio.Split(':', 2);
        // The court is recovered as the text before the first pipe, matching the order Da joins
        // the parts in.
        return new(Enum.Parse<Sistema>(parti[0]), parti[1], rg, parti[1].Split('|')[0]);
    }
}

/// <summary>Archivio dei fascicoli: proposte, documenti, eventi, fatti e agenda.</summary>
public sealed class ArchivioScadenze
{
    public List<Proposta> Proposte { get; set; } = [];
    public List<DocumentoAcquisito> Documenti { get; set; } = [];
    public List<EventoProcessuale> Eventi { get; set; } = [];
    public Dictionary<string, FattiFascicolo> Fatti { get; set; } = new();
    public List<VoceAgenda> Agenda { get; set; } = [];

    /// <summary>
    /// A missing file gives an empty archive, and so does a file holding JSON null; malformed JSON
    /// throws from the deserializer.
    /// </summary>
    public static ArchivioScadenze Carica(string percorso) => !File.Exists(percorso) ? new()
        : JsonSerializer.Deserialize<ArchivioScadenze>(File.ReadAllText(percorso), Json.Opzioni) ?? new();

    /// <summary>Salvataggio atomico, come quello del catalogo.</summary>
    public void Salva(string percorso)
    {
        // The directory comes from the full path, so a bare file name resolves to the current
        // directory instead of an empty directory name.
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(percorso))!);
        File.WriteAllText(percorso + ".tmp", JsonSerializer.Serialize(this, Json.Opzioni));
        // The target is replaced only after the whole text is in the ".tmp" sibling, so an
        // interrupted write leaves the previous file rather than a partial one.
        File.Move(percorso + ".tmp", percorso, true);
    }
}

/// <summary>Termine proposto per un fascicolo, in istruttoria fino alla conferma.</summary>
public sealed class Proposta
{
    public string Id { get; set; } = "";
    public string ChiaveArchivio { get; set; } = "";
    public string Rg { get; set; } = "";
    public string Attivita { get; set; } = "";
    public TipoProposta Tipo { get; set; }
    public SoggettoObbligato Obbligato { get; set; }
    public string? RegolaId { get; set; }
    public List<string> EventiIds { get; set; } = [];
    public List<string> DipendeDa { get; set; } = [];
    public List<Evidenza> Evidenze { get; set; } = [];
    public CandidatoEstratto? Candidato { get; set; }
    public DateOnly? DataPrescritta { get; set; }
    public int? DurataAssegnata { get; set; }
    public int Revisione { get; set; }
    public StatoIstruttoria Istruttoria { get; set; }
    public Validita Validita { get; set; }
    public List<string> Conflitti { get; set; } = [];
    public EsitoCalcolo? Esito { get; set; }
    public Conferma? Conferma { get; set; }
    public CorrezioneManuale? Correzione { get; set; }
    public StatoCalendario Calendario { get; set; }
    public string? ChiaveCalendario { get; set; }
    public int? RevisionePubblicata { get; set; }
    public string? ErroreCalendario { get; set; }
    public StatoEsecuzione Esecuzione { get; set; }
    public string? EsecuzioneNota { get; set; }
    public List<VoceStorico> Storico { get; set; } = [];

    /// <summary>
    /// Every state except Confermata and Esclusa counts as open, InConflitto included; like the two
    /// members below, it is derived on read and not stored.
    /// </summary>
    [JsonIgnore] public bool Aperta => Istruttoria is not (StatoIstruttoria.Confermata or StatoIstruttoria.Esclusa);
    [JsonIgnore] public bool DaCorrezioneManuale => Correzione is not null;
    /// <summary>
    /// A manual correction wins over the computed outcome; with neither present the date is null.
    /// </summary>
    [JsonIgnore] public DateOnly? Data => Correzione?.NuovoValore ?? Esito?.Data;
}

public sealed class VoceStorico
{
    public DateTimeOffset Quando { get; set; }
    public string Attore { get; set; } = "";
    public string Azione { get; set; } = "";
    public string Dettaglio { get; set; } = "";
    public int Revisione { get; set; }
}

/// <summary>Conferma umana di un esito, con cio' su cui e' stata data.</summary>
public sealed class Conferma
{
    public string Attore { get; set; } = "";
    public DateTimeOffset Quando { get; set; }
    public int Revisione { get; set; }
    public DateOnly? Data { get; set; }
    public string? ImprontaInput { get; set; }
    public string? Regola { get; set; }
    public string? Politica { get; set; }
    public string Nota { get; set; } = "";
}

public sealed class CorrezioneManuale
{
    public DateOnly? ValoreOriginale { get; set; }
    public DateOnly NuovoValore { get; set; }
    public string Motivazione { get; set; } = "";
    public string Autore { get; set; } = "";
    public DateTimeOffset Quando { get; set; }
}

/// <summary>Documento del fascicolo, identificato dall'impronta del file, con le sue letture.</summary>
public sealed class DocumentoAcquisito
{
    public string Id { get; set; } = "";
    public string ChiaveFascicolo { get; set; } = "";
    public string NomeFile { get; set; } = "";
    public string? Percorso { get; set; }
    public string Impronta { get; set; } = "";
    public string Provenienza { get; set; } = "";
    public DateTimeOffset AcquisitoIl { get; set; }
    public List<VersioneTesto> Testi { get; set; } = [];
    public EsitoEstrazione? Estrazione { get; set; }
    /// <summary>
    /// The current text is the one with the highest Versione, whatever its position in the list,
    /// and is null when no text has been read.
    /// </summary>
    [JsonIgnore] public VersioneTesto? TestoCorrente => Testi.MaxBy(t => t.Versione);
}

public sealed class VersioneTesto
{
    public int Versione { get; set; }
    public string Testo { get; set; } = "";
    public EsitoLettura Lettura { get; set; }
    public bool Ocr { get; set; }
    public string Metodo { get; set; } = "";
    public string Impronta { get; set; } = "";
}

/// <summary>Citazione esatta di una versione di testo di un documento.</summary>
public sealed class Evidenza
{
    public string DocumentoId { get; set; } = "";
    public int VersioneTesto { get; set; }
    public int Inizio { get; set; }
    public int Lunghezza { get; set; }
    public string Citazione { get; set; } = "";
    public string Metodo { get; set; } = "";

    public static Evidenza Trova(DocumentoAcquisito documento, string citazione, string metodo)
    {
        // Only the current text version is searched, and a document without any text throws before
        // searching.
        var testo = documento.TestoCorrente ?? throw new ErroreScadenze("Documento senza testo letto.");
        // Ordinal, exact and first-occurrence match: a citation found at index 120 with 8
        // characters gives Inizio 120 and Lunghezza 8.
        int i = testo.Testo.IndexOf(citazione, StringComparison.Ordinal);
        if (i < 0) throw new ErroreScadenze($"Citazione non trovata nel documento ({documento.NomeFile}): \"{citazione}\".");
        return new Evidenza { DocumentoId = documento.Id, VersioneTesto = testo.Versione, Inizio = i,
            Lunghezza = citazione.Length, Citazione = citazione, Metodo = metodo };
    }

    /// <summary>
    /// Matches only the same version number, with the span inside the text and its content equal to
    /// the citation; the bounds are tested before Substring, so a span of 120 plus 8 on a
    /// 125-character text returns false instead of throwing.
    /// </summary>
    public bool CorrispondeA(VersioneTesto versione) =>
        versione.Versione == VersioneTesto && Inizio >= 0 && Inizio + Lunghezza <= versione.Testo.Length
        && versione.Testo.Substring(Inizio, Lunghezza) == Citazione;
}

/// <summary>Evento processuale del fascicolo (udienza, notificazione...), da verificare prima dell'uso.</summary>
public sealed class EventoProcessuale
{
    public string Id { get; set; } = "";
    public string ChiaveFascicolo { get; set; } = "";
    public TipoEvento Tipo { get; set; }
    public string Soggetto { get; set; } = "";
    public DateOnly? Data { get; set; }
    public TimeOnly? Ora { get; set; }
    public string? Fuso { get; set; }
    public PrecisioneData Precisione { get; set; }
    public string? OperazioneId { get; set; }
    public Dictionary<string, string> Attributi { get; set; } = new();
    public List<Evidenza> Evidenze { get; set; } = [];
    public StatoVerificaEvento Verifica { get; set; }
    public string? VerificatoDa { get; set; }
    public DateTimeOffset? VerificatoIl { get; set; }

    /// <summary>Lo stesso evento letto due volte ha la stessa identita'.</summary>
    [JsonIgnore] public string IdentitaLogica =>
        Json.Sha256($"{ChiaveFascicolo}|{Tipo}|{Soggetto.Trim()}|{Data:yyyy-MM-dd}|{Ora:HHmm}");
}
