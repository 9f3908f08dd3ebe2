using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace BririRa.Scadenze;

public enum StatoEditoriale { Bozza, DaVerificare, Approvata, Attiva, Sospesa, Archiviata }
public enum Giurisdizione { Civile, Tributaria }
public enum TipoFonte { Normativa }
public enum TipoEvento { Altro, Udienza, Notificazione, Comunicazione, Pubblicazione, Deposito }
public enum PrecisioneData { Giorno, Ora, OraNoteFuso }
/// <summary>Chi deve compiere l'atto; Parte, la parte assistita, rende probabile una preclusione.</summary>
public enum SoggettoObbligato { NonIndicato, Parte }

/// <summary>DecorrenzaDaFatto e TermineRelativo sono lo stesso vincolo: durata da un evento.</summary>
public enum TipoVincolo
{
    TermineRelativo, DecorrenzaDaFatto = TermineRelativo, TermineDaAssegnare, DataFissa, VincoloDiFase,
    Intervallo, AdempimentoImmediato, MonitoraggioDecisione
}
/// <summary>I giorni sono sempre di calendario: un solo valore, il predefinito.</summary>
public enum Unita { Giorni, GiorniCalendario = Giorni, Mesi, Anni, Ore }
public enum Direzione { Avanti, Indietro }
public enum ApplicabilitaSospensione { NonSpecificata, Applicabile, Esclusa, SecondoFatto }

/// <summary>Esito a tre valori di una condizione o di un regime temporale.</summary>
public enum Esito3 { Soddisfatta, Esclusa, Sconosciuta }
public enum Operatore { Uguale, Diverso, DataDal }

/// <summary>Regola di calcolo di un termine, in una sua versione.</summary>
public sealed class Regola
{
    public string Id { get; set; } = "";
    public int Versione { get; set; } = 1;
    public int? SostituisceVersione { get; set; }
    [JsonIgnore] public string Chiave => $"{Id}@{Versione}";

    /// <summary>Impronta di cio' che la regola dice: esclusi stato, approvazioni e verifica delle fonti.</summary>
    [JsonIgnore] public string ImprontaContenuto
    {
        get
        {
            var nodo = JsonSerializer.SerializeToNode(this, Json.Opzioni)!.AsObject();
            nodo.Remove(nameof(Stato));
            nodo.Remove(nameof(Approvazioni));
            foreach (var f in nodo[nameof(Fonti)]!.AsArray())
            {
                f!.AsObject().Remove(nameof(FonteRegola.Revisore));
                f.AsObject().Remove(nameof(FonteRegola.VerificataIl));
            }
            return Json.Sha256(nodo.ToJsonString());
        }
    }

    public string Titolo { get; set; } = "";
    public string NomeAgenda { get; set; } = "";
    public string Codice { get; set; } = "";
    public Giurisdizione Giurisdizione { get; set; }
    public StatoEditoriale Stato { get; set; }
    public bool AutomaticaDaUdienza { get; set; }
    public bool Dimostrativa { get; set; }
    public SoggettoObbligato Obbligato { get; set; }
    public List<FonteRegola> Fonti { get; set; } = [];
    public List<Condizione> Condizioni { get; set; } = [];
    public List<string> QuestioniAperte { get; set; } = [];
    public RegimeTemporale? Regime { get; set; }
    public Innesco Innesco { get; set; } = new();
    public Vincolo Vincolo { get; set; } = new();
    public List<string> CasiProva { get; set; } = [];
    public EffettiTermine Effetti { get; set; } = new();
    public List<Approvazione> Approvazioni { get; set; } = [];
}

/// <summary>Evento da cui decorre il termine e cio' che se ne richiede.</summary>
public sealed class Innesco
{
    public TipoEvento? TipoEvento { get; set; }
    public string Descrizione { get; set; } = "";
    public bool EvidenzaRichiesta { get; set; }
    public bool SoggettoRichiesto { get; set; }
    public PrecisioneData PrecisioneRichiesta { get; set; }
}

public sealed class Vincolo
{
    public TipoVincolo Tipo { get; set; }
    public int? Quantita { get; set; }
    public Unita Unita { get; set; }
    public Direzione Direzione { get; set; }
    public bool GiorniLiberi { get; set; }
    public string? PoliticaId { get; set; }
    public int? PoliticaVersione { get; set; }
    public ApplicabilitaSospensione Sospensione { get; set; }
    public string? CampoSospensione { get; set; }
    public int? DurataMassima { get; set; }
    public string? DipendeDaRegola { get; set; }
}

/// <summary>Natura del termine (perentorio, ordinatorio...): indicarla richiede una fonte.</summary>
public sealed class EffettiTermine
{
    public string Natura { get; set; } = "non classificata";
    public List<FonteRegola> Fonti { get; set; } = [];
}

public sealed class Approvazione
{
    public string Azione { get; set; } = "";
    public string Attore { get; set; } = "";
    public DateTimeOffset Quando { get; set; }
    public string Nota { get; set; } = "";
}

/// <summary>Da quale data (dell'evento o del fascicolo) si applica la regola.</summary>
public sealed class RegimeTemporale
{
    public string CampoData { get; set; } = "";
    public DateOnly? Dal { get; set; }
    public string Nota { get; set; } = "";

    public Esito3 Valuta(FattiFascicolo fatti)
    {
        if (Dal is not { } dal) return Esito3.Soddisfatta;
        if (Condizione.LeggiData(fatti[CampoData]) is not { } d) return Esito3.Sconosciuta;
        return d >= dal ? Esito3.Soddisfatta : Esito3.Esclusa;
    }
}

/// <summary>Requisito su un fatto del fascicolo; il fatto assente la rende sconosciuta.</summary>
public sealed class Condizione
{
    public string Campo { get; set; } = "";
    public Operatore Operatore { get; set; }
    public List<string> Valori { get; set; } = [];
    public string Descrizione { get; set; } = "";

    public Esito3 Valuta(FattiFascicolo fatti)
    {
        var valore = fatti[Campo]?.Trim();
        if (string.IsNullOrEmpty(valore)) return Esito3.Sconosciuta;
        bool tra = Valori.Any(v => v.Trim().Equals(valore, StringComparison.OrdinalIgnoreCase));
        switch (Operatore)
        {
            case Operatore.Uguale: return tra ? Esito3.Soddisfatta : Esito3.Esclusa;
            case Operatore.Diverso: return tra ? Esito3.Esclusa : Esito3.Soddisfatta;
            default:
                if (LeggiData(valore) is not { } d || LeggiData(Valori.FirstOrDefault()) is not { } dal) return Esito3.Sconosciuta;
                return d >= dal ? Esito3.Soddisfatta : Esito3.Esclusa;
        }
    }

    /// <summary>Le date dei fatti arrivano come gg/mm/aaaa o aaaa-mm-gg.</summary>
    internal static DateOnly? LeggiData(string? testo) =>
        DateOnly.TryParseExact(testo?.Trim(), ["dd/MM/yyyy", "yyyy-MM-dd"], CultureInfo.InvariantCulture,
            DateTimeStyles.None, out var d) ? d : null;
}
