// STAND-IN: the framework's applet base classes, what an applet asks of the web server and the
// browser, carried out by the stand-in Host; not the framework.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Web.UI;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.UI.Web
{
	public enum PageValidationMode
	{
		None
	}

	/// <summary>
	/// The components an applet keeps across requests, by id.
	/// </summary>
	public class ComponentList
	{
		private readonly Dictionary<string, IComponent> m_Components = new Dictionary<string, IComponent>();

		public void Add(IComponent p_Component, string p_sID)
		{
			m_Components[p_sID] = p_Component;
		}

		public IComponent GetByID(string p_sID)
		{
			IComponent l_objComponent;
			return m_Components.TryGetValue(p_sID, out l_objComponent) ? l_objComponent : null;
		}
	}

	/// <summary>
	/// The browser page of an applet: the commands it queues for this request.
	/// </summary>
	public class Page
	{
		private readonly VisualApplet m_Applet;

		internal Page(VisualApplet p_Applet)
		{
			m_Applet = p_Applet;
		}

		public Result AddCommand(Command p_Command)
		{
			p_Command.Owner = m_Applet;
			m_Applet.Host.Commands.Add(p_Command);
			return Result.Success;
		}
	}

	/// <summary>
	/// Local strings, read from the .resx named after the applet.
	/// </summary>
	public class LocalStrings
	{
		public Result LoadLocalString(ref string p_sString, object p_Applet, string p_sID)
		{
			try
			{
				p_sString = new ResourceManager(p_Applet.GetType()).GetString(p_sID) ?? p_sString;
			}
			catch (MissingManifestResourceException)
			{
			}
			return Result.Success;
		}
	}

	public class ControlValueCollection
	{
		private readonly VisualApplet m_Applet;

		internal ControlValueCollection(VisualApplet p_Applet)
		{
			m_Applet = p_Applet;
		}

		public object this[string p_sID]
		{
			get { return m_Applet.GetControlValue(p_sID); }
			set { m_Applet.SetControlValue(p_sID, value); }
		}
	}

	public class VisualApplet
	{
		internal Host Host;
		internal Control View;
		internal EventDelegate CloseCallback;
		private readonly Dictionary<string, object> m_State = new Dictionary<string, object>();

		public VisualApplet()
		{
			Page			= new Page(this);
			ControlValues	= new ControlValueCollection(this);
		}

		public User CurrentUser { get; internal set; }
		public string PagePath { get; internal set; }
		public ComponentList CompList { get; } = new ComponentList();
		public Page Page { get; private set; }
		public LocalStrings Strings { get; } = new LocalStrings();
		public ControlValueCollection ControlValues { get; private set; }
		public PageValidationMode PageValidationMode { get; set; }
		public bool IsClean { get; set; }

		protected internal virtual string PageUrl
		{
			get { return NullDefault.StringDefault; }
		}

		protected internal virtual Result SetDefaultValues()
		{
			return Result.Success;
		}

		protected internal virtual void CleanUpStateSettings()
		{
		}

		public virtual Result InitView()
		{
			return Result.Success;
		}

		protected internal virtual Result InitialLoad()
		{
			return Result.Success;
		}

		protected internal virtual Result InitialLoad(string p_ControlId)
		{
			return Result.Success;
		}

		/// <summary>
		/// Creates the component whose type has this full name, or null.
		/// </summary>
		public IComponent NewComponent(string p_sMoniker, User p_User = null)
		{
			Type l_objType = Reflect.FindType(p_sMoniker);
			return l_objType == null ? null : Activator.CreateInstance(l_objType) as IComponent;
		}

		public Result SetViewPage(string p_sUrl)
		{
			View = Host.LoadView(p_sUrl, this);
			return Result.Success;
		}

		public Result OpenModalWindow(string p_sUrl, int p_iWidth, int p_iHeight, string p_sTitle)
		{
			View = Host.LoadView(p_sUrl, this);
			return Page.AddCommand(new CmdOpenModalWindow(p_sTitle));
		}

		public Result SetViewTabTitle(string p_sTitle)
		{
			return Page.AddCommand(new CmdSetViewTabTitle(p_sTitle));
		}

		/// <summary>
		/// Loads a user control into the container with this id, then runs InitialLoad(id).
		/// </summary>
		public Result SwapView(string p_sContainerID, string p_sUrl)
		{
			Control l_objContainer = FindControl(p_sContainerID);
			if (l_objContainer == null)
				return new Result(this, 0, ResultSeverity.Error, "No container " + p_sContainerID + ".");
			l_objContainer.Controls.Clear();
			l_objContainer.Controls.Add(Host.LoadView(p_sUrl, this));
			return InitialLoad(p_sContainerID);
		}

		internal IEnumerable<Control> AllControls()
		{
			return View == null ? Enumerable.Empty<Control>() : Host.Descendants(View);
		}

		public Control FindControl(string p_sID)
		{
			return AllControls().FirstOrDefault(c => c.ID != null && (c.ID == p_sID || c.ClientID == p_sID));
		}

		public string GetDecoratedName(string p_sName)
		{
			return p_sName;
		}

		public object GetControlValue(string p_sID)
		{
			Control l_objControl = FindControl(p_sID);
			return l_objControl == null ? null : Host.GetValue(l_objControl);
		}

		public Result SetControlValue(string p_sID, object p_Value)
		{
			return Host.SetValue(this, FindControl(p_sID), p_Value);
		}

		public object GetControlValueContaining(string p_sText)
		{
			return GetControlValue(FirstIDContaining(p_sText));
		}

		public Result SetControlValueContaining(string p_sText, object p_Value)
		{
			return SetControlValue(FirstIDContaining(p_sText), p_Value);
		}

		private string FirstIDContaining(string p_sText)
		{
			return AllControls().Select(c => c.ID).FirstOrDefault(id => id != null && id.Contains(p_sText));
		}

		/// <summary>
		/// A required control left blank gets a validation message.
		/// </summary>
		public bool ValidatePageControls()
		{
			bool l_bValid = true;
			foreach (Control l_objControl in AllControls())
			{
				System.Web.UI.WebControls.WebControl l_objWeb = l_objControl as System.Web.UI.WebControls.WebControl;
				if (l_objWeb != null && Converter.CastToString(l_objWeb.Attributes["Required"]).ToLower() == "true"
					&& Converter.CastToString(Host.GetValue(l_objControl)).Length == 0)
				{
					Page.AddCommand(new CmdSetValidationMsg(l_objControl.ID, "Required."));
					l_bValid = false;
				}
			}
			return l_bValid;
		}

		public void SaveStateValue(string p_sKey, object p_Value)
		{
			m_State[p_sKey] = p_Value;
		}

		public object GetStateValue(string p_sKey)
		{
			object l_objValue;
			return m_State.TryGetValue(p_sKey, out l_objValue) ? l_objValue : null;
		}

		public void ClearStateValue(string p_sKey)
		{
			m_State.Remove(p_sKey);
		}

		/// <summary>
		/// Shows a message box whose answer goes to the callback.
		/// </summary>
		public Result OpenMessageBox(string p_sMessage, CmdShowMessageBox.MessageBoxType p_Type, EventDelegate p_Callback, CmdShowMessageBox.MessageBoxButton p_DefaultButton)
		{
			Host.Pending = p_Callback;
			return Page.AddCommand(new CmdShowMessageBox(p_sMessage, p_Type));
		}

		public Result OpenMessageBox(string p_sMessage, CmdShowMessageBox.MessageBoxType p_Type, int p_iWidth, int p_iHeight, bool p_bModal, string p_sTitle, string p_sIcon)
		{
			return Page.AddCommand(new CmdShowMessageBox(p_sMessage, p_Type));
		}

		/// <summary>
		/// Opens an applet type loaded here as a child; any other type is a popup of another module,
		/// whose reply goes to the callback.
		/// </summary>
		public Result CallChildApplet(string p_sType, EventDelegate p_Callback, params object[] p_Args)
		{
			Type l_objType = Reflect.FindType(p_sType);
			if (l_objType != null && typeof(VisualApplet).IsAssignableFrom(l_objType))
				return Host.Open(l_objType, p_Callback, p_Args);
			Host.Pending = p_Callback;
			return Page.AddCommand(new CmdOpenPopup(p_sType, p_Args));
		}

		public Result LoadLocalString(ref string p_sString, string p_sID)
		{
			return Strings.LoadLocalString(ref p_sString, this, p_sID);
		}
	}

	public class ChildVisualApplet : VisualApplet
	{
		/// <summary>
		/// Closes this child and hands the values to the parent's callback.
		/// </summary>
		public Result CloseModalView(bool p_bOk, params object[] p_Values)
		{
			Result l_reTemp = Result.Success;
			Host.Windows.Remove(this);
			CleanUpStateSettings();
			l_reTemp = l_reTemp + Page.AddCommand(new CmdCloseModalView(p_bOk));
			if (CloseCallback != null)
				l_reTemp = l_reTemp + CloseCallback(p_Values);
			return l_reTemp;
		}
	}
}

namespace Welririx.UI.Web.Events
{
	public delegate Result EventDelegate(params object[] p_Values);
}
