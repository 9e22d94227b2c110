// STAND-IN: the framework's web controls, plain subclasses of Mono's System.Web controls; not the framework.
using System.Collections.Generic;
using System.Web.UI.WebControls;

namespace Welririx.UI.Web.Controls
{
	public class EditBox : TextBox { }

	public class Label : System.Web.UI.WebControls.Label { }

	public class CheckBox : System.Web.UI.WebControls.CheckBox { }

	public class GroupArea : Panel { }

	public class TextTemplate : Panel { }

	public class UserControlContainer : Panel { }

	public class ColorSelector : WebControl
	{
		public string Color { get; set; } = "";
	}

	public class HTMLComments : WebControl
	{
		public string Html { get; set; } = "";
	}

	public class DropDownItem
	{
		public DropDownItem() { }

		public DropDownItem(string p_sText, string p_sValue)
		{
			Text	= p_sText;
			Value	= p_sValue;
		}

		public string Text { get; set; }
		public string Value { get; set; }
	}

	public class DropDownBox : WebControl
	{
		public List<DropDownItem> Items { get; } = new List<DropDownItem>();
		public string SelectedValue { get; set; } = "";
	}

	/// <summary>
	/// What the browser tells of a tree: the node acted on and the selected nodes.
	/// </summary>
	public class TreeSelectionState
	{
		public string ActionNodeId { get; set; }
		public List<string> SelectedNodeIds { get; } = new List<string>();
	}

	public class Tree : WebControl
	{
		public TreeSelectionState State { get; set; } = new TreeSelectionState();
	}

	public class TreeNodeWeb
	{
		public TreeNodeWeb(string p_sID, string p_sText)
		{
			ID		= p_sID;
			Text	= p_sText;
		}

		public string ID { get; private set; }
		public string Text { get; private set; }
		public string IconUrl { get; set; }
		public bool MightHaveChildren { get; set; }

		public override string ToString()
		{
			return ID + " " + Text;
		}
	}

	public class MenuCommand
	{
		public MenuCommand(string p_sText, string p_sHandler)
		{
			Text	= p_sText;
			Handler	= p_sHandler;
		}

		public string Text { get; private set; }
		public string Handler { get; private set; }
		public int ViewAccessId { get; set; }
	}

	public class MenuCommandCollection : List<MenuCommand> { }
}
