/*
 * Checks that a value belongs to a given enum type, accepting null only when AllowNull is set.
 */
using System;
using System.Linq;

namespace DALRIZO.Realtime.ClientInterface.Utilities
{
	internal class EnumerationSchemaValidator : ISchemaValidator
	{
		public bool AllowNull { get; set; }

		public Type Enumeration { get; set; }

		public EnumerationSchemaValidator(Type enumeration, bool allowNull)
		{
			Enumeration = enumeration;
			AllowNull = allowNull;
		}

		public ValidationResult Test(object value)
		{
			if (value == null)
			{
				return AllowNull ? new ValidationResult(true) :
					new ValidationResult(false, "Enumeration value cannot be null.");
			}

			// An instance of the enum type itself passes even if its number is not a defined
			// member.
			if (value.GetType() == Enumeration)
			{
				return new ValidationResult(true);
			}

			// A boxed int passes only if it equals a defined value; for example, 5 fails when the
			// members are 0 to 3. Strings must match a member name exactly, including case. Any
			// other value, such as a long, fails.
			if (value is int && Enumeration != null) 
			{
				var i = (int) value;
				return Enum.GetValues(Enumeration).Cast<int>().Contains(i) ? new ValidationResult(true) : new ValidationResult(false, "Invalid enumeration value.");
			}

			if (value is string && Enumeration != null)
			{
				var s = (string)value;
				return Enum.GetNames(Enumeration).ToList().Contains(s) ? new ValidationResult(true) : new ValidationResult(false, "Invalid enumeration value.");
			}

			return new ValidationResult(false, "Invalid enumeration value.");
		}
	}
}
