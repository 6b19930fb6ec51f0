using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace MimdSchemaProvider
{
    /// <summary>
    /// Represents validation rules on the UI. Logic for
    /// checks if the input is a valid number or not.
    /// </summary>
    public class NumericRule : ValidationRule
    {
        /// <summary>
        /// Overriden function of Validation Rule.
        /// If value is not a numeric value, it indicates error 
        /// on the input value.
        /// </summary>
		/// <param name="value">value to check on</param>
		/// <param name="cultureInfo">language info</param>
		/// <returns>ValidationResult for the numeric rule</returns>
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            // A null value throws here.
            string strValue = value.ToString();
            decimal number;

            // Uses the current culture and NumberStyles.Number rather than the cultureInfo
            // argument, so "1.5E3" fails even though ReadXML would accept it.
            if (!Decimal.TryParse(strValue,out number))
            {
                return new ValidationResult(false, "Value must be an number");
            }
            return new ValidationResult(true, null);       
        }
    }
}
