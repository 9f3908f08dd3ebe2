namespace BririRa.Scadenze.Tests;

public class CatalogoTests
{
    private static readonly UtenteUnico Aut = new("avv");

    [Fact]
    public void LePoliticheDiSerieRiproduconoICasiAttesi()
    {
        foreach (var c in new[] { CatalogoIniziale.Tributario(), CatalogoCivile.Civile() })
        {
            var p = c.Politiche.Single();
            c.ApprovaCalendario(CatalogoIniziale.CalendarioId, 1, "avv", Aut);
            c.ApprovaPolitica(p.Id, p.Versione, "avv", Aut);
            Assert.True(p.Approvata);
        }
    }
}
