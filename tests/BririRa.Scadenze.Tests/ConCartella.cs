/*
 * Gives each test its own temporary data folder, deleted with its contents on dispose, plus
 * helpers that open the app service there as user "avv", approve the stock catalogue while
 * asserting no problems are reported, and build a sample case with the given hearings.
 */
namespace BririRa.Scadenze.Tests;

/// <summary>Cartella dati temporanea, nuova per ogni test, con il catalogo di serie approvato.</summary>
public abstract class ConCartella : IDisposable
{
    protected readonly string _cartella = Path.Combine(Path.GetTempPath(), "scadenze-test-" + Guid.NewGuid().ToString("N"));
    public void Dispose() { if (Directory.Exists(_cartella)) Directory.Delete(_cartella, true); }

    protected ServizioApp Apri(Sistema s) => new(_cartella, s, "avv");

    protected ServizioApp Approvato(Sistema s) { var app = Apri(s); Assert.Empty(app.ApprovaCatalogo()); return app; }

    protected static DatiFascicolo Fascicolo(Sistema s, params UdienzaRegistro[] udienze) =>
        new(s, "Corte di giustizia tributaria di Roma", "RGR", "100", "2026", "Rossi c. Agenzia", "15/01/2026", udienze);
}
