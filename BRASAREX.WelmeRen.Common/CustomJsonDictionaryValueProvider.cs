/*
 * Json.NET value provider that reads and writes a member by reflection. On each call it looks up
 * the property with the stored name on the target's runtime type. The MemberInfo is only checked
 * for null and stored.
 */
using System;
using System.Reflection;
using Newtonsoft.Json.Serialization;

namespace BRASAREX.WelmeRen.Common
{
    public class CustomJsonDictionaryValueProvider : IValueProvider
    {
        private readonly MemberInfo _memberInfo;
        private readonly string _propertyName;

        public CustomJsonDictionaryValueProvider(MemberInfo memberInfo, string propName)
        {
            ArgumentNotNull(memberInfo, "memberInfo");
            _memberInfo = memberInfo;
            _propertyName = propName;
        }

        private void ArgumentNotNull(object value, string parameterName)
        {
            if (value == null)
                throw new ArgumentNullException(parameterName);
        }
    
        public void SetValue(object target, object value)
        {
            try
            {
                // A null target or a missing property makes the call do nothing. Reflection errors
                // are rethrown as a plain Exception that carries only the original message.
                target?.GetType()?.GetProperty(_propertyName)?.SetValue(target, value);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        public object GetValue(object target)
        {
            try
            {
                // Uses the same lookup as SetValue; a null target or a missing property yields
                // null.
                return target?.GetType()?.GetProperty(_propertyName)?.GetValue(target, null);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
    }
}
