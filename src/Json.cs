using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace BririRa.Scadenze;

/// <summary>Errore di ogni controllo della libreria: il messaggio e' per l'utente.</summary>
public sealed class ErroreScadenze(string messaggio) : Exception(messaggio);

/// <summary>Serializzazione dei file di catalogo e archivio, e impronte SHA-256.</summary>
public static class Json
{
    public static readonly JsonSerializerOptions Opzioni = new()
    {
        WriteIndented = true,
        Converters = { new JsonStringEnumConverter() }
    };

    public static string Sha256(string testo) => Sha256(Encoding.UTF8.GetBytes(testo));

    public static string Sha256(byte[] dati) => Convert.ToHexStringLower(SHA256.HashData(dati));

    public static string Impronta(object oggetto) => Sha256(JsonSerializer.Serialize(oggetto, oggetto.GetType(), Opzioni));
}
