using System;

namespace Mobile.Finance.Aspects.Validation
{
    /// <summary>
    /// A rule on one parameter, checked by ParameterValidationAttribute before the method runs.
    /// </summary>
    public abstract class ValidationAttribute : Attribute
    {
        public abstract void Validate(string name, object value);
    }
}
