// Esempio: la parte del chiamante, su una cartella dati temporanea e nuova.
using BririRa.Scadenze;

var cartella = Path.Combine(Path.GetTempPath(), "scadenze-esempio-" + Guid.NewGuid().ToString("N")[..8]);
var app = new ServizioApp(cartella, Sistema.Sicid, "avvocato");

foreach (var p in app.ApprovaCatalogo()) Console.WriteLine("catalogo: " + p);

var fascicolo = new DatiFascicolo(Sistema.Sicid, "Tribunale di Milano", "SICID", "1234", "2026",
    "Rossi c. Bianchi", "10/03/2026", []);
var fatti = new Dictionary<string, string> { ["sospensione_feriale"] = "si" };

// Costituzione dell'attore: dieci giorni dalla notificazione della citazione.
var problemi = app.MettiInAgenda(fascicolo, new DateOnly(2027, 2, 3), "convenuto Bianchi", "citazione notificata",
    [new ServizioApp.Richiesta("CIV_COSTITUZIONE_ATTORE")], fatti);
// Prima memoria integrativa: quaranta giorni prima dell'udienza dell'art. 183.
problemi.AddRange(app.MettiInAgenda(fascicolo, new DateOnly(2027, 6, 15), "tutte le parti", "udienza art. 183",
    [new ServizioApp.Richiesta("CIV_MEMORIA_171TER_1")], fatti));

foreach (var v in app.Voci()) Console.WriteLine($"{v.Data:dd/MM/yyyy}  {v.NomeBreve}  ({v.ChiaveFascicolo})");
foreach (var p in problemi) Console.WriteLine("problema: " + p);
