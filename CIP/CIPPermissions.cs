using System;
using System.Reflection;
using System.ComponentModel;

namespace SYDALIX.CIP {
	/// <summary>
	/// Helpers for permission descriptions.
    /// </summary>
	public static class CIPPermissions {
		/// <summary>
		/// Gets the description for the particular permission
		/// </summary>
		/// <param name="value">Permission to get the description for</param>
		/// <returns>Permission description</returns>
		public static string GetDescription(Enum value) {
			string description = string.Empty;

			if (value != null)
			{
				description = value.ToString();
				FieldInfo fieldInfo = value.GetType().GetField(value.ToString());

				DescriptionAttribute[] descriptionAttributes = (DescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);
				DescriptionAttribute descriptionAttribute = null;
				if (descriptionAttributes.Length > 0)
				{
					descriptionAttribute = descriptionAttributes[0];
				}

				if (descriptionAttribute != null)
				{
					description = descriptionAttribute.Description;
				}
			}

			return description;
		}
	}
}
