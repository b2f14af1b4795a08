// Stand-in for the SOAP quote service that QuoteService calls, which can't be reached here. It
// listens on this machine and answers both requests from its own data file, currencies.csv, with
// numbers as written there: the search (a RequestFindCurrency body) with every currency whose
// code or name holds the text, and the quotes (a RequestGetCurrencyList body) with the currency
// of each key, by exact code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

public static class QuoteServer
{
    public const string Path = "/CurrencyAPI_v1_0/CurrencyService";

    public const string SoapAction = "document/http%3A//currency.example%3Aget_currency_list/get_currency_list";

    private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";

    private static readonly string[] Columns =
    {
        "FancyCurrencyName", "Currency", "PenExchangeRateBuy", "PenExchangeRateSell", "CurrencyExchangeRateBuy",
        "CurrencyExchangeRateBuyMachine", "CurrencyExchangeRateSellMachine", "CurrencySellExchangeRateMiscelaneous",
        "CurrencyCentsValue"
    };

    /// <summary>Usage: QuoteServer.exe [http://127.0.0.1:9090/]</summary>
    public static void Main(string[] args)
    {
        string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:9090/";
        Start(prefix, System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "currencies.csv"));
        Console.WriteLine("Quote service stand-in at " + prefix.TrimEnd('/') + Path);
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>Serves the data file's currencies at prefix (ending in '/') until the listener stops.</summary>
    public static HttpListener Start(string prefix, string dataFile)
    {
        List<string[]> rows = File.ReadAllLines(dataFile).Skip(1).Where(line => line.Trim().Length > 0)
            .Select(line => line.Split(';')).ToList();
        var listener = new HttpListener();
        listener.Prefixes.Add(prefix);
        listener.Start();
        var thread = new Thread(() => Serve(listener, rows));
        thread.IsBackground = true;
        thread.Start();
        return listener;
    }

    private static void Serve(HttpListener listener, List<string[]> rows)
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (HttpListenerException)
            {
                return;
            }
            catch (ObjectDisposedException)
            {
                return;
            }

            HttpListenerResponse response = context.Response;
            try
            {
                if (context.Request.Url.AbsolutePath != Path || context.Request.Headers["SOAPAction"] != SoapAction)
                {
                    response.StatusCode = 404;
                }
                else
                {
                    string request = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    byte[] body = Encoding.UTF8.GetBytes(Answer(request, rows));
                    response.ContentType = "text/xml; charset=utf-8";
                    response.OutputStream.Write(body, 0, body.Length);
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                response.StatusCode = 500;
            }
            response.Close();
        }
    }

    private static string Answer(string request, List<string[]> rows)
    {
        XElement query = XDocument.Parse(request).Root.Element(Soap + "Body").Elements().First();
        IEnumerable<string[]> found;
        if (query.Name.LocalName == "RequestGetCurrencyList")
        {
            found = query.Descendants("Key").Select(key => rows.FirstOrDefault(row => row[0] == key.Value)).Where(row => row != null);
        }
        else
        {
            string text = query.Value;
            found = rows.Where(row => row[0].IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0
                || row[1].IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        var envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "SOAP-ENV", Soap),
            new XElement(Soap + "Body", new XElement("GetCurrencyListResponse", new XElement("ResponseList",
                found.Select(row => new XElement("ResponseItem", Columns.Select((name, index) => new XElement(name, row[index]))))))));
        return envelope.ToString(SaveOptions.DisableFormatting);
    }
}
