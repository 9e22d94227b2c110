// STAND-IN: the framework's browser commands; the stand-in Host prints each one as a line; not the framework.
using System.Linq;
using Welririx.Core;
using Welririx.UI.Web.Controls;

namespace Welririx.UI.Web
{
	public class Command
	{
		public readonly object[] Args;
		internal VisualApplet Owner;

		protected Command(params object[] p_Args)
		{
			Args = p_Args;
		}

		public virtual string Describe(User p_User)
		{
			return GetType().Name + "(" + string.Join(", ", Args.Select(a => Converter.CastToString(a))) + ")";
		}
	}

	public class CmdSetControlAttribute : Command
	{
		public CmdSetControlAttribute(string p_sControlID, string p_sAttribute, object p_Value) : base(p_sControlID, p_sAttribute, p_Value) { }
	}

	public class CmdSetInternalButtonDisabled : Command
	{
		public CmdSetInternalButtonDisabled(string p_sBar, string p_sButton, bool p_bDisabled) : base(p_sBar, p_sButton, p_bDisabled) { }
	}

	public class CmdSetInternalButtonVisible : Command
	{
		public CmdSetInternalButtonVisible(string p_sBar, string p_sButton, bool p_bVisible) : base(p_sBar, p_sButton, p_bVisible) { }
	}

	public class CmdSetValidationMsg : Command
	{
		public CmdSetValidationMsg(string p_sControlID, string p_sMessage) : base(p_sControlID, p_sMessage) { }
	}

	public class CmdSetFocus : Command
	{
		public CmdSetFocus(string p_sControlID) : base(p_sControlID) { }
	}

	public class CmdResetNode : Command
	{
		public CmdResetNode(string p_sTree, string p_sNodeID) : base(p_sTree, p_sNodeID) { }
	}

	public class CmdAddTreeNode : Command
	{
		public CmdAddTreeNode(string p_sTree, string p_sParentID, TreeNodeWeb p_Node, bool p_bLast) : base(p_sTree, p_sParentID, p_Node) { }
	}

	public class CmdAddTreeContextMenuCommands : Command
	{
		private readonly MenuCommandCollection m_Menu;

		public CmdAddTreeContextMenuCommands(string p_sTree, string p_sNodeID, bool p_bReplace, MenuCommandCollection p_Menu) : base(p_sTree, p_sNodeID)
		{
			m_Menu = p_Menu;
		}

		/// <summary>
		/// The browser shows only the entries the user's functions allow.
		/// </summary>
		public override string Describe(User p_User)
		{
			return base.Describe(p_User) + ": " + string.Join(", ", m_Menu.Where(m => p_User.HasAccess(m.ViewAccessId)).Select(m => m.Text));
		}
	}

	public class CmdShowMessageBox : Command
	{
		public enum MessageBoxType
		{
			YesNo
		}

		public enum MessageBoxButton
		{
			YesNo_No
		}

		public CmdShowMessageBox(string p_sMessage, MessageBoxType p_Type) : base(p_sMessage, p_Type) { }
	}

	public class CmdOpenModalWindow : Command
	{
		public CmdOpenModalWindow(string p_sTitle) : base(p_sTitle) { }
	}

	public class CmdCloseModalView : Command
	{
		public CmdCloseModalView(bool p_bOk) : base(p_bOk) { }
	}

	public class CmdSetViewTabTitle : Command
	{
		public CmdSetViewTabTitle(string p_sTitle) : base(p_sTitle) { }
	}

	public class CmdOpenPopup : Command
	{
		public CmdOpenPopup(string p_sType, object[] p_Args) : base(p_sType, string.Join(" ", p_Args)) { }
	}
}
