// Stand-in for AjaxControlToolkit, which no package registry serves: the two extenders the pages use,
// called members only.  They render no script; ModalPopupExtender.Show() makes its popup control visible for
// that answer, and the popup is hidden again in the next one (a modal closes on its postback).
using System.Web.UI;

namespace AjaxControlToolkit
{
    /// <summary>Base of the extenders: a control that names the control it extends.</summary>
    public abstract class ExtenderControlBase : Control
    {
        public string TargetControlID { get; set; }
    }

    /// <summary>Type-ahead search in a list: the plain list works without it.</summary>
    public class ListSearchExtender : ExtenderControlBase
    {
    }

    /// <summary>Shows the control PopupControlID as a modal dialog.</summary>
    public class ModalPopupExtender : ExtenderControlBase
    {
        public string PopupControlID { get; set; }

        private bool shown;

        private Control Popup
        {
            get { return NamingContainer.FindControl(PopupControlID); }
        }

        public void Show()
        {
            shown = true;
            Popup.Visible = true;
        }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            Popup.Visible = shown;
        }
    }
}
