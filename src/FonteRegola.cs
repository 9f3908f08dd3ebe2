namespace BririRa.Scadenze;

/// <summary>
/// Origine controllabile della regola. Una fonte non vincola il calcolo: il
/// vincolo è dichiarato dalla regola.
/// </summary>
public sealed class FonteRegola
{
    public TipoFonte Tipo { get; set; }

    public string Riferimento { get; set; } = "";

    public string Testo { get; set; } = "";

    public string? Impronta { get; set; }

    public string? Url { get; set; }

    /// <summary>
    /// The initial catalogue fills only ConsultataIl and ConsultataDa; Impronta, VerificataIl and
    /// Revisore stay null there.
    /// </summary>
    public DateOnly? ConsultataIl { get; set; }

    public string? ConsultataDa { get; set; }

    public DateOnly? VerificataIl { get; set; }

    public string? Revisore { get; set; }
}
