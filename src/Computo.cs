/*
 * Holds the computation settings and result types for deadlines: a versioned policy whose nullable
 * choices stay undecided until set, a versioned holiday calendar, the computed outcome with its
 * steps and input fingerprints, and the input bundle of case, declared facts, event and assigned
 * duration or prescribed date. Policies and calendars are addressed as "Id@Versione" and carry
 * approvals and, for policies, expected cases. Yearly windows and fixed holidays are written as
 * "MM-dd" and compared as strings.
 */
using System.Globalization;
using System.Text.Json.Serialization;

namespace BririRa.Scadenze;

public enum PoliticaMesi { NonDefinito, StessoGiornoOUltimoDelMese }
public enum FestivoARitroso { NonDefinito, Anticipa, NessunAdeguamento }
public enum StatoCalcolo { Bloccato, Calcolato, DatiMancanti, Conflitto, NonSupportato }

/// <summary>Criteri di computo dei termini. Ogni decisione nulla e' una decisione non presa.</summary>
public sealed class PoliticaComputo
{
    public string Id { get; set; } = "";
    public int Versione { get; set; } = 1;
    /// <summary>
    /// Key combines id and version, e.g. Id "CIV" and Versione 1 give "CIV@1".
    /// </summary>
    [JsonIgnore] public string Chiave => $"{Id}@{Versione}";
    public string Titolo { get; set; } = "";
    public string Note { get; set; } = "";
    public bool? EscludeGiornoIniziale { get; set; }
    public bool? ProrogaFestivo { get; set; }
    public bool? ProrogaSabato { get; set; }
    public bool? MesiAggiungonoSospensione { get; set; }
    public bool? ARitroso { get; set; }
    public bool? SabatoARitroso { get; set; }
    public FestivoARitroso FestivoARitroso { get; set; }
    public PoliticaMesi Mesi { get; set; }
    /// <summary>Inizio e fine della sospensione, "MM-dd", ripetute ogni anno.</summary>
    public string? SospensioneDal { get; set; }
    public string? SospensioneAl { get; set; }
    /// <summary>
    /// Only the length of five is checked; if either end is absent or of another length,
    /// InSospensione returns false for every date.
    /// </summary>
    [JsonIgnore] public bool SospensioneDefinita => SospensioneDal is { Length: 5 } && SospensioneAl is { Length: 5 };

    public bool InSospensione(DateOnly d)
    {
        if (!SospensioneDefinita) return false;
        // Invariant culture keeps the zero-padded "MM-dd" shape, so ordinal comparison follows
        // calendar order within a year.
        var md = d.ToString("MM-dd", CultureInfo.InvariantCulture);
        // Both ends are inclusive and a date matches only when it lies between them in that order:
        // with "08-01" and "08-31", 2026-08-15 gives "08-15" and matches.
        return string.CompareOrdinal(md, SospensioneDal) >= 0 && string.CompareOrdinal(md, SospensioneAl) <= 0;
    }

    public string? CalendarioId { get; set; }
    public int? CalendarioVersione { get; set; }
    public List<CasoAtteso> CasiAttesi { get; set; } = [];
    public bool Approvata { get; set; }
    public List<Approvazione> Approvazioni { get; set; } = [];
    public bool Dimostrativa { get; set; }
}

/// <summary>Giorni festivi per un intervallo di anni.</summary>
public sealed class CalendarioFestivo
{
    public string Id { get; set; } = "";
    public int Versione { get; set; } = 1;
    [JsonIgnore] public string Chiave => $"{Id}@{Versione}";
    public string Titolo { get; set; } = "";
    public string Note { get; set; } = "";
    public int ValidoDalAnno { get; set; }
    public int ValidoAlAnno { get; set; }
    public bool DomenicaFestiva { get; set; }
    public bool LunediDellAngelo { get; set; }
    /// <summary>Feste ripetute ogni anno, "MM-dd".</summary>
    public List<string> FesteFisse { get; set; } = [];
    public List<DateOnly> GiorniAggiuntivi { get; set; } = [];
    public bool Approvato { get; set; }
    public List<Approvazione> Approvazioni { get; set; } = [];
    public bool Dimostrativo { get; set; }

    /// <summary>
    /// Both bounding years are included.
    /// </summary>
    public bool Copre(DateOnly d) => d.Year >= ValidoDalAnno && d.Year <= ValidoAlAnno;

    /// <summary>
    /// Any one of the four tests makes a day a holiday; this check does not look at Copre, so years
    /// outside the range are still evaluated.
    /// </summary>
    public bool Festivo(DateOnly d) =>
        (DomenicaFestiva && d.DayOfWeek == DayOfWeek.Sunday)
        || FesteFisse.Contains(d.ToString("MM-dd", CultureInfo.InvariantCulture))
        || GiorniAggiuntivi.Contains(d)
        || (LunediDellAngelo && d == Pasqua(d.Year).AddDays(1));

    /// <summary>Domenica di Pasqua nel calendario gregoriano (algoritmo di Meeus).</summary>
    private static DateOnly Pasqua(int anno)
    {
        // For 2026: a=12, b=20, c=26, d=5, e=0, g=6, h=12, l=2, m=0, n=128, giving month 4 and day
        // 5, so Easter Monday in Festivo is 2026-04-06.
        int a = anno % 19, b = anno / 100, c = anno % 100, d = b / 4, e = b % 4;
        int g = (b - (b + 8) / 25 + 1) / 3;
        int h = (19 * a + b - d - g + 15) % 30;
        int l = (32 + 2 * e + 2 * (c / 4) - h - c % 4) % 7;
        int m = (a + 11 * h + 22 * l) / 451;
        int n = h + l - 7 * m + 114;
        // n packs the date: n/31 is the month and n%31+1 the day.
        return new DateOnly(anno, n / 31, n % 31 + 1);
    }
}

/// <summary>Risultato di un calcolo, con i passi che lo provano e le impronte degli input.</summary>
public sealed class EsitoCalcolo
{
    public StatoCalcolo Stato { get; set; }
    public DateOnly? Data { get; set; }
    public List<string> Passi { get; set; } = [];
    public List<string> Motivi { get; set; } = [];
    public List<string> DatiMancanti { get; set; } = [];
    public string Regola { get; set; } = "";
    public string ImprontaRegola { get; set; } = "";
    public string ImprontaInput { get; set; } = "";
    public string? Politica { get; set; }
    public string? Calendario { get; set; }

    /// <summary>
    /// A blocked outcome keeps Data null and names the missing data so callers can report what to
    /// supply.
    /// </summary>
    public static EsitoCalcolo Blocca(Regola regola, string motivo, params string[] datiMancanti) =>
        new() { Stato = StatoCalcolo.Bloccato, Regola = regola.Chiave, Motivi = [motivo], DatiMancanti = [.. datiMancanti] };

    /// <summary>
    /// Unlike Blocca, it lists no missing data, since no input would make the rule computable.
    /// </summary>
    public static EsitoCalcolo NonSupporta(Regola regola, string motivo) =>
        new() { Stato = StatoCalcolo.NonSupportato, Regola = regola.Chiave, Motivi = [motivo] };
}

/// <summary>Input di un calcolo.</summary>
public sealed class DatiCalcolo
{
    /// <summary>
    /// Starts as null despite its non-nullable type, so every caller must set it before computing.
    /// </summary>
    public RiferimentoFascicolo Fascicolo { get; set; } = null!;
    public FattiFascicolo Fatti { get; set; } = new();
    public EventoProcessuale? Evento { get; set; }
    public int? DurataAssegnata { get; set; }
    public DateOnly? DataPrescritta { get; set; }
    public Evidenza? EvidenzaDataPrescritta { get; set; }
}

/// <summary>Fatti dichiarati del fascicolo, per nome; un fatto assente vale null.</summary>
public sealed class FattiFascicolo
{
    public Dictionary<string, string> Valori { get; set; } = new();
    /// <summary>
    /// An absent name yields null rather than throwing, which lets the computation treat it as
    /// missing data.
    /// </summary>
    public string? this[string campo] => Valori.GetValueOrDefault(campo);
}
