using System.Reflection;
using PostSharp.Aspects;

namespace Mobile.Finance.Aspects.Validation
{
    /// <summary>
    /// Checks every ValidationAttribute on the method's parameters against the arguments on entry.
    /// </summary>
    public sealed class ParameterValidationAttribute : OnMethodBoundaryAspect
    {
        public override void OnEntry(MethodExecutionArgs args)
        {
            foreach (ParameterInfo parameter in args.Method.GetParameters())
            {
                foreach (ValidationAttribute rule in parameter.GetCustomAttributes(typeof(ValidationAttribute), true))
                {
                    rule.Validate(parameter.Name, args.Arguments[parameter.Position]);
                }
            }
        }
    }
}
