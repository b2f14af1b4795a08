/*
 * Keeps named string, double and integer values, each read and written through a Get/Set method
 * pair, plus a string-to-string dictionary. Every accessor carries the ParameterValidation
 * attribute, and any checking comes from that attribute, since the method bodies only read or
 * assign fields. Setters store values exactly as given.
 */
using System.Collections.Generic;
using Mobile.Finance.Aspects.Validation;

public sealed class Settings
{
    public Settings()
    {
        // The dictionary is created once here, so GetEntries returns a non-null dictionary.
        entries = new Dictionary<string, string>();
    }

    /// <summary>
    /// No method replaces this dictionary, so all callers share one instance.
    /// </summary>
    Dictionary<string, string> entries;
    string label;
    string code;
    double rate;
    double limit;
    double margin;
    double fee;
    double tax;
    double ratio;
    /// <summary>
    /// Until their setter runs, the numeric fields read as zero and the strings as null.
    /// </summary>
    int retries;

    [ParameterValidation]
    public string GetLabel()
    {
        return label;
    }

    [ParameterValidation]
    public void SetLabel(string value)
    {
        label = value;
    }

    [ParameterValidation]
    public string GetCode()
    {
        return code;
    }

    [ParameterValidation]
    public void SetCode(string value)
    {
        code = value;
    }

    [ParameterValidation]
    public double GetRate()
    {
        return rate;
    }

    [ParameterValidation]
    public void SetRate(double value)
    {
        rate = value;
    }

    [ParameterValidation]
    public double GetLimit()
    {
        return limit;
    }

    [ParameterValidation]
    public void SetLimit(double value)
    {
        limit = value;
    }

    [ParameterValidation]
    public double GetMargin()
    {
        return margin;
    }

    [ParameterValidation]
    public void SetMargin(double value)
    {
        margin = value;
    }

    [ParameterValidation]
    public double GetFee()
    {
        return fee;
    }

    [ParameterValidation]
    public void SetFee(double value)
    {
        fee = value;
    }

    [ParameterValidation]
    public double GetTax()
    {
        return tax;
    }

    [ParameterValidation]
    public void SetTax(double value)
    {
        tax = value;
    }

    [ParameterValidation]
    public double GetRatio()
    {
        return ratio;
    }

    [ParameterValidation]
    public void SetRatio(double value)
    {
        ratio = value;
    }

    [ParameterValidation]
    public int GetRetries()
    {
        return retries;
    }

    [ParameterValidation]
    public void SetRetries(int value)
    {
        retries = value;
    }

    [ParameterValidation]
    public IDictionary<string, string> GetEntries()
    {
        // This returns the stored dictionary itself, so callers' additions and removals change
        // this object's entries.
        return entries;
    }
}
