namespace SYDALIX.CIP
{
	using System.Web.UI.WebControls;

	/// <summary>
	/// Validates that at least one item of a CheckBoxList is checked.
	/// </summary>
	public class CheckBoxListValidator : BaseValidator
	{
		private CheckBoxList List
		{
			get { return NamingContainer.FindControl(ControlToValidate) as CheckBoxList; }
		}

		/// <summary>
		/// A CheckBoxList has no validation property, so only check that the control is one.
		/// </summary>
		protected override bool ControlPropertiesValid()
		{
			return List != null;
		}

		protected override bool EvaluateIsValid()
		{
			return List.SelectedIndex >= 0;
		}
	}
}
