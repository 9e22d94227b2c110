// STAND-IN: the framework's web server and the browser, in the plainest form: views are read from
// the markup files, bound control values go to and from the components, and each request's
// commands are printed a line each; not the framework.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Runtime.CompilerServices;
using System.Xml;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

[assembly: InternalsVisibleTo("ReadingReviewSetup.Tests")]

namespace Welririx.UI.Web
{
	/// <summary>
	/// LoadView calls OnInit and OnLoad only on the root control, by reflection, and only once the
	/// whole tree is built; in ASP.NET, Control.OnInit and OnLoad raise the Init and Load events of
	/// that one control, and the page lifecycle raises them for every child as well, so handlers on
	/// nested controls never run in this stub.
	/// </summary>
	public class Host
	{
		private readonly User m_User;
		private readonly TextWriter m_Out;
		private readonly string m_PagePath;
		internal readonly List<VisualApplet> Windows = new List<VisualApplet>();
		internal readonly List<Command> Commands = new List<Command>();
		/// <summary>
		/// Callback of the open message box or popup of another module, waiting for the reply.
		/// </summary>
		internal EventDelegate Pending;

		public Host(User p_User, TextWriter p_Out, string p_sPagePath)
		{
			m_User		= p_User;
			m_Out		= p_Out;
			m_PagePath	= p_sPagePath;
		}

		/// <summary>
		/// Opens the applet as the browser's first request.
		/// </summary>
		public void Start(Type p_AppletType)
		{
			Request(() => Open(p_AppletType, null, new object[0]));
		}

		/// <summary>
		/// One line of the browser: "set ID VALUE", "reply VALUE...", "show", or a handler name.
		/// </summary>
		public void Execute(string p_sLine)
		{
			string[] l_arrWords = p_sLine.Trim().Split(new[] { ' ' }, 3);
			VisualApplet l_objTop = Windows.LastOrDefault();
			MethodInfo l_objHandler = l_objTop == null ? null : l_objTop.GetType().GetMethod(l_arrWords[0]);
			if (l_objTop == null && l_arrWords[0] != "reply")
				m_Out.WriteLine("No window is open.");
			else if (l_arrWords[0] == "set" && l_arrWords.Length > 1)
			{
				Control l_objControl = l_objTop.FindControl(l_arrWords[1]);
				if (l_objControl is Tree)
				{
					TreeSelectionState l_objState = new TreeSelectionState();
					l_objState.ActionNodeId = l_arrWords.Length > 2 ? l_arrWords[2] : null;
					l_objState.SelectedNodeIds.Add(l_objState.ActionNodeId);
					((Tree)l_objControl).State = l_objState;
				}
				else if (l_objControl != null)
					PutValue(l_objControl, l_arrWords.Length > 2 ? l_arrWords[2] : NullDefault.StringDefault);
				else
					m_Out.WriteLine("No control " + l_arrWords[1]);
			}
			else if (l_arrWords[0] == "reply")
			{
				EventDelegate l_objCallback = Pending;
				Pending = null;
				object[] l_arrValues = p_sLine.Trim().Split(' ').Skip(1)
					.Select(v => { int i; return int.TryParse(v, out i) ? (object)i : v; }).ToArray();
				if (l_objCallback != null)
					Request(() => l_objCallback(l_arrValues));
				else
					m_Out.WriteLine("Nothing to reply to");
			}
			else if (l_arrWords[0] == "show")
			{
				foreach (Control l_objControl in l_objTop.AllControls().Where(c => c.ID != null && GetValue(c) != null))
				{
					WebControl l_objWeb = l_objControl as WebControl;
					m_Out.WriteLine(l_objControl.ID + " = " + Describe(GetValue(l_objControl))
						+ (l_objWeb != null && !l_objWeb.Enabled ? " (disabled)" : "") + (l_objControl.Visible ? "" : " (hidden)"));
				}
			}
			else if (l_objHandler != null)
			{
				object[] l_arrArgs = l_objHandler.GetParameters().Length == 0 ? new object[0] : new object[] { new object[0] };
				Request(() => (Result)l_objHandler.Invoke(l_objTop, l_arrArgs));
			}
			else
				m_Out.WriteLine("Unknown line: " + p_sLine);
		}

		private static string Describe(object p_Value)
		{
			TreeSelectionState l_objState = p_Value as TreeSelectionState;
			return l_objState == null ? Converter.CastToString(p_Value)
				: "action " + l_objState.ActionNodeId + ", selected " + string.Join(" ", l_objState.SelectedNodeIds);
		}

		/// <summary>
		/// Bound values go into the components, the request runs, the components' values come back
		/// into the controls, then the commands are carried out and printed.
		/// </summary>
		private void Request(Func<Result> p_Request)
		{
			Commands.Clear();
			foreach (VisualApplet l_objApplet in Windows.ToList())
				Bind(l_objApplet, true);
			Result l_reTemp = p_Request();
			foreach (VisualApplet l_objApplet in Windows.ToList())
				Bind(l_objApplet, false);
			foreach (Command l_objCommand in Commands)
			{
				CmdSetControlAttribute l_objAttribute = l_objCommand as CmdSetControlAttribute;
				if (l_objAttribute != null)
					SetAttribute(l_objAttribute.Owner.FindControl((string)l_objAttribute.Args[0]), (string)l_objAttribute.Args[1], l_objAttribute.Args[2]);
				m_Out.WriteLine(l_objCommand.Describe(m_User));
			}
			if (!l_reTemp.IsSuccess)
				m_Out.WriteLine("Error " + l_reTemp.Code + ": " + l_reTemp.Message);
		}

		/// <summary>
		/// SetDefaultValues, the InitView that takes the args, then, when a view was set,
		/// InitialLoad.
		/// </summary>
		internal Result Open(Type p_AppletType, EventDelegate p_Callback, object[] p_Args)
		{
			VisualApplet l_objApplet	= (VisualApplet)Activator.CreateInstance(p_AppletType);
			l_objApplet.Host			= this;
			l_objApplet.CurrentUser		= m_User;
			l_objApplet.PagePath		= m_PagePath;
			l_objApplet.CloseCallback	= p_Callback;
			Result l_reTemp				= l_objApplet.SetDefaultValues();
			MethodInfo l_objInitView	= p_AppletType.GetMethods().FirstOrDefault(m => m.Name == "InitView" && m.GetParameters().Length == p_Args.Length);
			l_reTemp					= l_reTemp + (Result)l_objInitView.Invoke(l_objApplet, p_Args);
			if (l_objApplet.View != null)
			{
				Windows.Add(l_objApplet);
				l_reTemp				= l_reTemp + l_objApplet.InitialLoad();
			}
			return l_reTemp;
		}

		/// <summary>
		/// Reads a view: the directives name the class and the tag prefixes, the rest is XML whose
		/// elements become controls nested as written. Fields named like a control get it, then
		/// OnInit and OnLoad run.
		/// </summary>
		internal Control LoadView(string p_sUrl, VisualApplet p_Applet)
		{
			string l_sMarkup = File.ReadAllText(p_sUrl);
			Dictionary<string, string> l_objPrefixes = new Dictionary<string, string>();
			string l_sInherits = null;
			foreach (Match l_objDirective in Regex.Matches(l_sMarkup, "<%@(.*?)%>", RegexOptions.Singleline))
			{
				string l_sText = l_objDirective.Groups[1].Value;
				Func<string, string> l_objAttribute = n => Regex.Match(l_sText, n + "=\"([^\"]*)\"").Groups[1].Value;
				if (l_objAttribute("TagPrefix").Length > 0)
					l_objPrefixes[l_objAttribute("TagPrefix")] = l_objAttribute("Namespace");
				if (l_objAttribute("Inherits").Length > 0)
					l_sInherits = l_objAttribute("Inherits");
			}
			Type l_objType = Reflect.FindType(l_sInherits);
			object l_objOwner = typeof(Control).IsAssignableFrom(l_objType) ? Activator.CreateInstance(l_objType) : p_Applet;
			Control l_objRoot = l_objOwner as Control ?? new Control();

			XmlDocument l_objDocument = new XmlDocument();
			l_objDocument.LoadXml("<view " + string.Join(" ", l_objPrefixes.Keys.Select(p => "xmlns:" + p + "=\"" + p + "\""))
				+ ">" + Regex.Replace(l_sMarkup, "<%@(.*?)%>", "", RegexOptions.Singleline) + "</view>");
			AddControls(l_objDocument.DocumentElement, l_objRoot, l_objPrefixes);

			for (Type l_objClass = l_objOwner.GetType(); l_objClass != null; l_objClass = l_objClass.BaseType)
			{
				foreach (FieldInfo l_objField in l_objClass.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					Control l_objControl = Descendants(l_objRoot).FirstOrDefault(c => c.ID == l_objField.Name);
					if (l_objControl != null && l_objField.FieldType.IsInstanceOfType(l_objControl))
						l_objField.SetValue(l_objOwner, l_objControl);
				}
			}
			typeof(Control).GetMethod("OnInit", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(l_objRoot, new object[] { EventArgs.Empty });
			typeof(Control).GetMethod("OnLoad", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(l_objRoot, new object[] { EventArgs.Empty });
			return l_objRoot;
		}

		private static void AddControls(XmlElement p_Element, Control p_Parent, Dictionary<string, string> p_Prefixes)
		{
			foreach (XmlElement l_objElement in p_Element.ChildNodes.OfType<XmlElement>())
			{
				if (!p_Prefixes.ContainsKey(l_objElement.Prefix))
				{
					AddControls(l_objElement, p_Parent, p_Prefixes);
					continue;
				}
				object l_objItem = Activator.CreateInstance(Reflect.FindType(p_Prefixes[l_objElement.Prefix] + "." + l_objElement.LocalName));
				foreach (XmlAttribute l_objAttribute in l_objElement.Attributes)
				{
					PropertyInfo l_objProperty = l_objItem.GetType().GetProperty(l_objAttribute.Name,
						BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
					if (l_objAttribute.Name == "runat")
						continue;
					if (l_objProperty != null && l_objProperty.CanWrite)
						l_objProperty.SetValue(l_objItem, Reflect.ChangeType(l_objAttribute.Value, l_objProperty.PropertyType));
					else
						((WebControl)l_objItem).Attributes[l_objAttribute.Name] = l_objAttribute.Value;
				}
				if (l_objItem is Control)
				{
					p_Parent.Controls.Add((Control)l_objItem);
					AddControls(l_objElement, (Control)l_objItem, p_Prefixes);
				}
				else
					((DropDownBox)p_Parent).Items.Add((DropDownItem)l_objItem);
			}
		}

		internal static IEnumerable<Control> Descendants(Control p_Root)
		{
			yield return p_Root;
			foreach (Control l_objChild in p_Root.Controls)
				foreach (Control l_objControl in Descendants(l_objChild))
					yield return l_objControl;
		}

		internal static object GetValue(Control p_Control)
		{
			if (p_Control is TextBox)
				return ((TextBox)p_Control).Text;
			if (p_Control is System.Web.UI.WebControls.Label)
				return ((System.Web.UI.WebControls.Label)p_Control).Text;
			if (p_Control is System.Web.UI.WebControls.CheckBox)
				return ((System.Web.UI.WebControls.CheckBox)p_Control).Checked;
			if (p_Control is DropDownBox)
				return ((DropDownBox)p_Control).SelectedValue;
			if (p_Control is ColorSelector)
				return ((ColorSelector)p_Control).Color;
			if (p_Control is HTMLComments)
				return ((HTMLComments)p_Control).Html;
			if (p_Control is Tree)
				return ((Tree)p_Control).State;
			return null;
		}

		private static void PutValue(Control p_Control, object p_Value)
		{
			string l_sValue = Converter.CastToString(p_Value);
			if (p_Control is TextBox)
				((TextBox)p_Control).Text = l_sValue;
			else if (p_Control is System.Web.UI.WebControls.Label)
				((System.Web.UI.WebControls.Label)p_Control).Text = l_sValue;
			else if (p_Control is System.Web.UI.WebControls.CheckBox)
				((System.Web.UI.WebControls.CheckBox)p_Control).Checked = (bool)Reflect.ChangeType(p_Value, typeof(bool));
			else if (p_Control is DropDownBox)
				((DropDownBox)p_Control).SelectedValue = l_sValue;
			else if (p_Control is ColorSelector)
				((ColorSelector)p_Control).Color = l_sValue;
			else if (p_Control is HTMLComments)
				((HTMLComments)p_Control).Html = l_sValue;
			else if (p_Control is Tree)
				((Tree)p_Control).State = p_Value as TreeSelectionState;
		}

		/// <summary>
		/// Writes a control's value, and the component property it is bound to.
		/// </summary>
		internal static Result SetValue(VisualApplet p_Applet, Control p_Control, object p_Value)
		{
			if (p_Control == null)
				return Result.Success;
			PutValue(p_Control, p_Value);
			BindControl(p_Applet, p_Control, true);
			return Result.Success;
		}

		private static void Bind(VisualApplet p_Applet, bool p_bToComponents)
		{
			foreach (Control l_objControl in p_Applet.AllControls().ToList())
				BindControl(p_Applet, l_objControl, p_bToComponents);
		}

		/// <summary>
		/// A control's CommonID is the component's id in CompList and the property path.
		/// </summary>
		private static void BindControl(VisualApplet p_Applet, Control p_Control, bool p_bToComponent)
		{
			WebControl l_objWeb = p_Control as WebControl;
			string l_sCommonID = l_objWeb == null ? null : l_objWeb.Attributes["CommonID"];
			if (l_sCommonID == null)
				return;
			int l_iDot = l_sCommonID.IndexOf('.');
			IComponent l_objComponent = p_Applet.CompList.GetByID(l_sCommonID.Substring(0, l_iDot));
			if (l_objComponent == null)
				return;
			if (p_bToComponent)
				Reflect.Set(l_objComponent, l_sCommonID.Substring(l_iDot + 1), GetValue(p_Control));
			else
				PutValue(p_Control, Reflect.Get(l_objComponent, l_sCommonID.Substring(l_iDot + 1)));
		}

		private static void SetAttribute(Control p_Control, string p_sAttribute, object p_Value)
		{
			WebControl l_objWeb = p_Control as WebControl;
			if (p_Control == null)
				return;
			if (p_sAttribute == "TextValue" || p_sAttribute == "html")
				PutValue(p_Control, p_Value);
			else if (p_sAttribute == "Visible")
				p_Control.Visible = (bool)Reflect.ChangeType(p_Value, typeof(bool));
			else if (p_sAttribute == "enabled" && l_objWeb != null)
				l_objWeb.Enabled = (bool)Reflect.ChangeType(p_Value, typeof(bool));
			else if (l_objWeb != null)
				l_objWeb.Attributes[p_sAttribute] = Converter.CastToString(p_Value);
		}
	}
}
