/*
 * Keeps an On/Off status for a SenseButtonControl and flips it on each click. GetStatus and
 * SetStatus wrap their work in the hooks of a ParameterValidationAttribute held in the nested
 * ValidationAspects class: OnEntry first, then OnSuccess or OnException, then OnExit, each able to
 * change the flow or the return value. SetStatus is the only path into the base class's mouse-down
 * and mouse-up handling, since this class's own mouse overrides are empty.
 */
using System;

using StedySoft.SenseSDK;
using PostSharp.Aspects;
using PostSharp.Aspects.Internals;
using Mobile.Finance.Aspects.Validation;

public sealed partial class StatusToggleButton : StedySoft.SenseSDK.SenseButtonControl
{
    /// <summary>
    /// Starts as Off and is changed afterwards only by SetStatus.
    /// </summary>
    private StedySoft.SenseSDK.ItemStatus status;

    public StatusToggleButton()
    {
        status = StedySoft.SenseSDK.ItemStatus.Off;
    }
    /// <summary>
    /// Runs once before the first instance is built, so BindMethods has been called before any
    /// GetStatus or SetStatus call reads the ValidationAspects members.
    /// </summary>
    static StatusToggleButton()
    {
        ValidationAspects.BindMethods();
    }

    public StedySoft.SenseSDK.ItemStatus GetStatus()
    {
        StedySoft.SenseSDK.ItemStatus result = default(StedySoft.SenseSDK.ItemStatus);
        MethodExecutionArgs args = new MethodExecutionArgs(this, Arguments.Empty);
        args.Method = ValidationAspects.GetStatusMethod;
        ValidationAspects.GetStatusAspect.OnEntry(args);
        // OnEntry can end the call early by setting Return, and its ReturnValue is then used
        // without reading the field.
        if (args.FlowBehavior == FlowBehavior.Return)
            return (StedySoft.SenseSDK.ItemStatus)args.ReturnValue;
        try
        {
            result = status;
            args.ReturnValue = result;
            ValidationAspects.GetStatusAspect.OnSuccess(args);
            // Read back because OnSuccess may replace the value.
            result = (StedySoft.SenseSDK.ItemStatus)args.ReturnValue;
        }
        catch (Exception exception_0)
        {
            args.Exception = exception_0;
            ValidationAspects.GetStatusAspect.OnException(args);
            args.Exception = null;
            // Continue keeps result as it stood, Return takes the handler's ReturnValue, and any
            // other flow rethrows the original exception.
            switch (args.FlowBehavior)
            {
                case FlowBehavior.Continue:
                    break;
                case FlowBehavior.Return:
                    result = (StedySoft.SenseSDK.ItemStatus)args.ReturnValue;
                    break;
                default:
                    throw;
            }
        }
        finally
        {
            // OnExit runs on every path past OnEntry and has the last say on the returned value.
            args.ReturnValue = result;
            ValidationAspects.GetStatusAspect.OnExit(args);
            result = (StedySoft.SenseSDK.ItemStatus)args.ReturnValue;
        }
        return result;
    }

    public void SetStatus(StedySoft.SenseSDK.ItemStatus value)
    {
        Arguments<StedySoft.SenseSDK.ItemStatus> args0 = new Arguments<StedySoft.SenseSDK.ItemStatus>();
        args0.Arg0 = value;
        MethodExecutionArgs args = new MethodExecutionArgs(this, args0);
        args.Method = ValidationAspects.SetStatusMethod;
        ValidationAspects.SetStatusAspect.OnEntry(args);
        if (args.FlowBehavior == FlowBehavior.Return)
            return;
        try
        {
            status = value;
            // A synthetic left-button, single-click event at (0,0) with no wheel delta, passed to
            // the base handlers below.
            System.Windows.Forms.MouseEventArgs e = new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, 0, 0, 0);
            // On goes to the base mouse-down handling and any other value to mouse-up, calling
            // base directly because this class's overrides do nothing.
            if (status == StedySoft.SenseSDK.ItemStatus.On)
            {
                base.OnMouseDown(e);
            }
            else
            {
                base.OnMouseUp(e);
            }
            ValidationAspects.SetStatusAspect.OnSuccess(args);
            return;
        }
        catch (Exception exception_0)
        {
            args.Exception = exception_0;
            ValidationAspects.SetStatusAspect.OnException(args);
            args.Exception = null;
            // Continue and Return both swallow the exception, and status may already hold the new
            // value by then.
            switch (args.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    return;
                default:
                    throw;
            }
        }
        finally
        {
            ValidationAspects.SetStatusAspect.OnExit(args);
        }
    }

    protected override void OnClick(System.EventArgs e)
    {
        base.OnClick(e);
        // Reads the status through GetStatus and writes the opposite: On becomes Off, and any
        // other value becomes On.
        SetStatus(GetStatus() == StedySoft.SenseSDK.ItemStatus.On ? StedySoft.SenseSDK.ItemStatus.Off : StedySoft.SenseSDK.ItemStatus.On);
    }
    /// <summary>
    /// Empty, so real mouse presses never reach the base handlers; only status changes drive them.
    /// </summary>
    protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e) {}
    protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e) {}

    [System.Diagnostics.DebuggerNonUserCode]
    private sealed partial class ValidationAspects
    {
        internal static System.Reflection.MethodBase GetStatusMethod;
        internal static readonly ParameterValidationAttribute GetStatusAspect;
        internal static System.Reflection.MethodBase SetStatusMethod;
        internal static readonly ParameterValidationAttribute SetStatusAspect;
    }
}
