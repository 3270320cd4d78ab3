// Replacement for the Odin Inspector attributes (Sirenix.OdinInspector): editor-only marks that
// do nothing at run time.
using System;

namespace Sirenix.OdinInspector
{
    public enum ButtonSizes
    {
        Small,
        Medium,
        Large
    }

    public class ValueDropdownAttribute : Attribute
    {
        public ValueDropdownAttribute(string valuesGetter)
        {
        }
    }

    public class ButtonAttribute : Attribute
    {
        public ButtonAttribute(ButtonSizes size)
        {
        }
    }
}
