// Stand-in for Windows UI Automation (UIAutomationClient COM interop): conditions are plain data; there is no desktop
// to automate on this machine, so no window has an automation element.
using System;
using System.Runtime.InteropServices;

namespace UIAutomationClient
{
    public enum TreeScope
    {
        TreeScope_Element = 1,
        TreeScope_Children = 2,
        TreeScope_Descendants = 4,
        TreeScope_Subtree = 7
    }

    public static class UIA_PropertyIds
    {
        public const int UIA_NamePropertyId = 30005;
        public const int UIA_AutomationIdPropertyId = 30011;
    }

    public static class UIA_PatternIds
    {
        public const int UIA_InvokePatternId = 10000;
        public const int UIA_ScrollPatternId = 10004;
    }

    public interface IUIAutomationCondition
    {
    }

    public interface IUIAutomationElement
    {
        string CurrentName { get; }
        IntPtr CurrentNativeWindowHandle { get; }
        IUIAutomationElement FindFirst(TreeScope scope, IUIAutomationCondition condition);
        IUIAutomationElementArray FindAll(TreeScope scope, IUIAutomationCondition condition);

        // the interop assembly is embedded (its VARIANT results come as dynamic)
        dynamic GetCurrentPattern(int patternId);
    }

    public interface IUIAutomationElementArray
    {
        int Length { get; }
        IUIAutomationElement GetElement(int index);
    }

    public interface IUIAutomationScrollPattern
    {
        double CurrentVerticalScrollPercent { get; }
        void SetScrollPercent(double horizontalPercent, double verticalPercent);
    }

    public interface IUIAutomationInvokePattern
    {
        void Invoke();
    }

    public interface IUIAutomation
    {
        IUIAutomationElement ElementFromHandle(IntPtr hwnd);
        IUIAutomationCondition CreatePropertyCondition(int propertyId, object value);
        IUIAutomationCondition CreateTrueCondition();
    }

    // `new CUIAutomation()` creates a CUIAutomationClass, as with the real interop assembly
    [ComImport]
    [Guid("30CBE57D-D9D0-452A-AB13-7AC5AC4825EE")]
    [CoClass(typeof(CUIAutomationClass))]
    public interface CUIAutomation : IUIAutomation
    {
    }

    public class CUIAutomationClass : CUIAutomation
    {
        // no desktop here: no window has an automation element
        public IUIAutomationElement ElementFromHandle(IntPtr hwnd) => null;

        public IUIAutomationCondition CreatePropertyCondition(int propertyId, object value) => new PropertyCondition(propertyId, value);

        public IUIAutomationCondition CreateTrueCondition() => new TrueCondition();
    }

    // matches the elements whose property has the value
    internal sealed class PropertyCondition : IUIAutomationCondition
    {
        internal PropertyCondition(int propertyId, object value)
        {
            PropertyId = propertyId;
            PropertyValue = value;
        }

        internal int PropertyId { get; }
        internal object PropertyValue { get; }
    }

    // matches every element
    internal sealed class TrueCondition : IUIAutomationCondition
    {
    }
}
