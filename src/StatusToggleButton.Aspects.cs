using Mobile.Finance.Aspects.Validation;

public sealed partial class StatusToggleButton
{
    private sealed partial class ValidationAspects
    {
        static ValidationAspects()
        {
            GetStatusAspect = new ParameterValidationAttribute();
            SetStatusAspect = new ParameterValidationAttribute();
        }

        /// <summary>
        /// Binds each hand-woven method to its aspect; the static constructor runs before it.
        /// </summary>
        internal static void BindMethods()
        {
            GetStatusMethod = typeof(StatusToggleButton).GetMethod(nameof(StatusToggleButton.GetStatus));
            SetStatusMethod = typeof(StatusToggleButton).GetMethod(nameof(StatusToggleButton.SetStatus));
        }
    }
}
