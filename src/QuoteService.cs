/*
 * Fetches currency quotes and per-currency names from a SOAP web service over HTTP and turns the
 * replies into Settings and ValidationHost arrays. Each public lookup takes the same three steps:
 * build the request XML from a resource template, post it through PerformGetCurrenciesRequest,
 * then read the envelope with XPath bound by SoapNamespaces. Currency codes pass through
 * Transliterator before they go into a request. DownloadImage is separate: it sends two base64
 * strings to an image conversion endpoint and returns the decoded bitmap.
 */
using Mobile.Finance.Aspects.Validation;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

/// <summary>
/// Holds only static members; the private constructor keeps it from being instantiated.
/// </summary>
public sealed class QuoteService
{
    private QuoteService()
    {
    }

    #region Metodos

    /// <summary>
    /// Obtiene las cotizaciones de las divisas indicadas
    /// </summary>
    [ParameterValidation]
    public static Settings[] GetQuotes(string[] currencyCodes)
    {
        // A failure in any step, such as malformed request XML, a network or HTTP error, or an
        // unparsable reply, surfaces as an exception from this call rather than as an empty array.
        var innerXml = GetCurrenciesRequest(currencyCodes);
        var response = PerformGetCurrenciesRequest(innerXml);
        return ProcessGetCurrenciesResponse(response);
    }

    /// <summary>
    /// Arma la solicitud del Web Service
    /// </summary>
    private static string GetCurrenciesRequest(string[] currencyCodes)
    {
        var sb = new StringBuilder();
        sb.Append("<RequestGetCurrencyList>");
        // Each code becomes one RequestItem, in input order; an empty array yields a list element
        // with no items, and the codes are inserted without XML escaping.
        foreach (var currencyId in currencyCodes)
        {
            var currencyCode = Transliterator.Transliterate(currencyId);
            sb.AppendFormat(CultureInfo.InvariantCulture, "<RequestItem><Key>{0}</Key></RequestItem>", currencyCode);
        }
        sb.Append("</RequestGetCurrencyList>");

        var requestSoapTemplate = CaptionResources.QuotesRequestTemplate();
        // If the template lacks the #InnerXML# marker, Replace leaves it unchanged and the list is
        // not sent.
        var requestSoap = requestSoapTemplate.Replace("#InnerXML#", sb.ToString());

        var doc = new XmlDocument();
        // Loading the text checks that it is well-formed, throwing XmlException before any network
        // call, and InnerXml then returns it as re-serialized by XmlDocument.
        doc.LoadXml(requestSoap);

        return doc.InnerXml;
    }

    /// <summary>
    /// Deserializa el XML que viene de respuesta
    /// </summary>
    private static Settings[] ProcessGetCurrenciesResponse(string response)
    {
        var doc = new XmlDocument();
        // A null resolver stops the parser from fetching any external DTD or entity that the reply
        // refers to.
        doc.XmlResolver = null;
        doc.LoadXml(response);

        var currencies = new List<Settings>();
        // Only ResponseItem elements under this exact path, with unprefixed child names, are read;
        // a reply with no match gives an empty array.
        var nodes = doc.SelectNodes(@"SOAP-ENV:Envelope/SOAP-ENV:Body/GetCurrencyListResponse/ResponseList/ResponseItem", SoapNamespaces(doc));
        foreach (XmlNode node in nodes)
        {
            var currency = new Settings();
            currency.SetLabel(node.SelectSingleNode("Currency").InnerText);
            currency.SetCode(node.SelectSingleNode("FancyCurrencyName").InnerText);
            // The same value variable is reused, and each setter runs only when its own parse
            // succeeds, so a field with unparsable text is simply not set; a missing child element
            // makes InnerText throw and aborts the whole parse.
            double value;
            // The service writes decimals with a dot whatever the device's culture.
            if (Double.TryParse(node.SelectSingleNode("PenExchangeRateBuy").InnerText, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value))
            {
                // PenExchangeRateBuy feeds SetRate; with AllowThousands and the invariant culture,
                // text such as 1,234.50 becomes 1234.5.
                currency.SetRate(value);
            }
            if (Double.TryParse(node.SelectSingleNode("PenExchangeRateSell").InnerText, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value))
            {
                currency.SetLimit(value);
            }
            if (Double.TryParse(node.SelectSingleNode("CurrencyExchangeRateBuy").InnerText, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value))
            {
                // Divided by 100 before storing, so 12.5 in the reply becomes a margin of 0.125.
                currency.SetMargin(value / 100);
            }
            if (Double.TryParse(node.SelectSingleNode("CurrencyExchangeRateBuyMachine").InnerText, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value))
            {
                currency.SetFee(value);
            }
            if (Double.TryParse(node.SelectSingleNode("CurrencyExchangeRateSellMachine").InnerText, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value))
            {
                currency.SetTax(value);
            }
            if (Double.TryParse(node.SelectSingleNode("CurrencySellExchangeRateMiscelaneous").InnerText, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value))
            {
                currency.SetRatio(value);
            }
            int intValue;
            // Parsed as a whole number with the current culture's defaults, so text such as 2.5
            // fails and SetRetries is skipped.
            if (Int32.TryParse(node.SelectSingleNode("CurrencyCentsValue").InnerText, out intValue))
            {
                currency.SetRetries(intValue);
            }
            currencies.Add(currency);
        }
        return currencies.ToArray();
    }

    /// <summary>
    /// Obtiene los datos de la divisa indicada
    /// </summary>
    [ParameterValidation]
    public static ValidationHost[] GetSymbols(string currencyCode)
    {
        var innerXml = GetCurrenciesImagesRequest(currencyCode);
        var response = PerformGetCurrenciesRequest(innerXml);
        return ProcessGetCurrenciesImagesResponse(response);
    }

    /// <summary>
    /// Arma la solicitud del Web Service
    /// </summary>
    private static string GetCurrenciesImagesRequest(string currencyCode)
    {
        var requestSoapTemplate = CaptionResources.SymbolsRequestTemplate();
        var currencyId = Transliterator.Transliterate(currencyCode);
        // Plain text substitution with no XML parse, so the result is not checked for
        // well-formedness before sending; every #CurrencyId# occurrence is replaced.
        requestSoapTemplate = requestSoapTemplate.Replace("#CurrencyId#", currencyId);
        return requestSoapTemplate;
    }

    /// <summary>
    /// Deserializa el XML que viene de respuesta
    /// </summary>
    private static ValidationHost[] ProcessGetCurrenciesImagesResponse(string response)
    {
        var doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(response);

        var currencies = new List<ValidationHost>();
        // Reads the same response path as the quotes parser but keeps only FancyCurrencyName from
        // each item, which becomes the ValidationHost text.
        var nodes = doc.SelectNodes(@"SOAP-ENV:Envelope/SOAP-ENV:Body/GetCurrencyListResponse/ResponseList/ResponseItem", SoapNamespaces(doc));
        // ReSharper disable once PossibleNullReferenceException
        foreach (XmlNode node in nodes)
        {
            var currency = new ValidationHost();
            currency.SetText(node.SelectSingleNode("FancyCurrencyName").InnerText);

            currencies.Add(currency);
        }
        return currencies.ToArray();
    }

    /// <summary>
    /// Binds the SOAP-ENV prefix of the response paths to the SOAP 1.1 envelope namespace.
    /// </summary>
    private static XmlNamespaceManager SoapNamespaces(XmlDocument doc)
    {
        var namespaces = new XmlNamespaceManager(doc.NameTable);
        namespaces.AddNamespace("SOAP-ENV", "http://schemas.xmlsoap.org/soap/envelope/");
        return namespaces;
    }

    /// <summary>
    /// Realiza la consulta protocolo
    /// </summary>
    private static string PerformGetCurrenciesRequest(string request)
    {
        // ContentLength below is set from this byte count, so the header and the bytes written
        // must come from the same buffer.
        var requestBuffer = Encoding.ASCII.GetBytes(request);
        // QUOTE_SERVICE_URL, when set, overrides the built-in endpoint.
        var httpWebRequest = (HttpWebRequest)WebRequest.Create(Environment.GetEnvironmentVariable("QUOTE_SERVICE_URL") ?? @"http://203.0.113.10:9090/CurrencyAPI_v1_0/CurrencyService");
        httpWebRequest.Method = "POST";
        httpWebRequest.Headers.Add("SOAPAction", @"document/http%3A//currency.example%3Aget_currency_list/get_currency_list");
        httpWebRequest.ContentType = "text/xml;charset=\"utf-8\"";
        httpWebRequest.Headers.Add("Content-Language", "es-ES");
        httpWebRequest.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; MS Web Snapshot 4.0; Win32)";
        httpWebRequest.ContentLength = requestBuffer.Length;
        httpWebRequest.Headers.Add("Accept-Charset", @"ISO-8859-1,utf-8");
        httpWebRequest.AutomaticDecompression = DecompressionMethods.Deflate | DecompressionMethods.GZip;

        // The body must be written and its stream closed before GetResponse is called.
        using (var dataStream = httpWebRequest.GetRequestStream())
        {
            dataStream.Write(requestBuffer, 0, requestBuffer.Length);
        }

        // GetResponse throws WebException for a failed connection or an error status, so only a
        // successful reply is read to its end as text.
        using (var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse())
        using (var dataStream = httpResponse.GetResponseStream())
        using (var streamReader = new StreamReader(dataStream))
        {
            return streamReader.ReadToEnd();
        }
    }

    /// <summary>
    /// Puts the two base64 strings into the query of a fixed conversion URL, issues a GET request
    /// and decodes the returned body as an image; the strings go in as given, and new Uri throws
    /// UriFormatException if the result is not a valid URI.
    /// </summary>
    [ParameterValidation]
    public static Bitmap DownloadImage(string base64image, string base64mask)
    {
        var url = "http://images.example/imageadapter/anyhimagetobitmap?base64body=#Image#&base64mask=#Mask#".Replace("#Image#", base64image);
        url = url.Replace("#Mask#", base64mask);
        var uri = new Uri(url);
        var request = (HttpWebRequest)WebRequest.Create(uri);
        request.AutomaticDecompression = DecompressionMethods.Deflate | DecompressionMethods.GZip;

        using (var webResp = (HttpWebResponse)request.GetResponse())
        using (var responseStream = webResp.GetResponseStream())
        {
            // A bitmap keeps reading its source stream, so a copy is returned before the stream closes.
            using (var bitmapPng = new Bitmap(responseStream))
            {
                return new Bitmap(bitmapPng);
            }
        }
    }

    #endregion
}
