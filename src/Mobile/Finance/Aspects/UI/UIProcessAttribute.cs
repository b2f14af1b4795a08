using PostSharp.Aspects;

namespace Mobile.Finance.Aspects.UI
{
    /// <summary>
    /// Marks the handlers that run on behalf of the user interface.
    /// </summary>
    public sealed class UIProcessAttribute : OnMethodBoundaryAspect
    {
    }
}
