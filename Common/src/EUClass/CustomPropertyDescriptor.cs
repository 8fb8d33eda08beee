/*
 * Wraps an existing property descriptor so that its display name and description can be swapped,
 * for example for text read from a language file, while reading, writing, resetting and the type
 * information are all passed on to the wrapped descriptor unchanged.
 */
using System;
using System.ComponentModel;

namespace EUClass
{
    /// <summary>
    /// 可自訂顯示名稱及說明的屬性描述 (用於屬性視窗的語系化)
    /// </summary>
    public class CustomPropertyDescriptor : PropertyDescriptor
    {
        private PropertyDescriptor basePropertyDescriptor;
        private string displayName;
        private string description;

        /// <summary>
        /// The base constructor copies the wrapped descriptor's name and attributes. The current
        /// display name and description are stored so the two getters return them until a setter
        /// changes them.
        /// </summary>
        public CustomPropertyDescriptor(PropertyDescriptor propertyDescriptor)
            : base(propertyDescriptor)
        {
            basePropertyDescriptor = propertyDescriptor;
            displayName = propertyDescriptor.DisplayName;
            description = propertyDescriptor.Description;
        }

        /// <summary>
        /// 設定顯示名稱
        /// </summary>
        public void SetDisplayName(string _displayName)
        {
            // This only changes what later reads of DisplayName return; a property grid that has
            // already drawn the name shows the new one only when it refreshes.
            displayName = _displayName;
        }

        /// <summary>
        /// 設定說明
        /// </summary>
        public void SetDescription(string _description)
        {
            description = _description;
        }

        public override string DisplayName
        {
            get
            {
                return displayName;
            }
        }

        public override string Description
        {
            get
            {
                return description;
            }
        }

        public override Type ComponentType
        {
            get
            {
                return basePropertyDescriptor.ComponentType;
            }
        }

        public override bool IsReadOnly
        {
            get
            {
                return basePropertyDescriptor.IsReadOnly;
            }
        }

        public override Type PropertyType
        {
            get
            {
                return basePropertyDescriptor.PropertyType;
            }
        }

        public override bool CanResetValue(object component)
        {
            return basePropertyDescriptor.CanResetValue(component);
        }

        /// <summary>
        /// Values go straight through the wrapped descriptor, so this wrapper keeps no value state
        /// of its own.
        /// </summary>
        public override object GetValue(object component)
        {
            return basePropertyDescriptor.GetValue(component);
        }

        public override void ResetValue(object component)
        {
            basePropertyDescriptor.ResetValue(component);
        }

        public override void SetValue(object component, object value)
        {
            basePropertyDescriptor.SetValue(component, value);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return basePropertyDescriptor.ShouldSerializeValue(component);
        }
    }
}
