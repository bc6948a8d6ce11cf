/*
 * Records exceptions as an XML text fragment and surfaces each one three ways: appended to
 * error.log in the startup folder, sent to the error-reporting web service when
 * Program.WebServiceHealthOk is set, and shown in an ErrorReporting dialog. The three logging
 * methods build the same fragment and differ only in whether a custom message goes to the dialog
 * and which form owns it. ActivateGlobalErrorHandling routes Application.ThreadException to
 * OnThreadException, which calls LogError. A failure anywhere but the log-file write falls back to
 * a plain message box asking the user to save and restart.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Net;
using System.Xml;
using System.Security.Principal;
using System.Threading;
using System.IO;
using System.Text;
using System.Deployment;
using System.Deployment.Application;

namespace SELDALIX.SSP.ErrorHandling
{
	/// <summary>
	/// The main error-class. Performes all error-logging, reporting and stuff.
	/// </summary>
	internal class ErrHandler
	{
		/// <summary>
		/// Holds the delegate subscribed to Application.ThreadException so that deactivation
		/// removes that same instance; it is null while global handling is off.
		/// </summary>
		private static ThreadExceptionEventHandler m_exhGlobal = null;
		private static string m_UserName = null;

		public static string UserName
		{
			get {return m_UserName;}
			set {m_UserName = value;}
		}

		/// <summary>
		/// The log-file write sits in its own empty catch, but license lookup, web reporting and
		/// the dialog share the outer try, so an exception in any of them skips the later steps and
		/// shows the fallback box instead.
		/// </summary>
		public static void LogError(Exception e)
		{
			try
			{
				// The fragment is built once and reused unchanged for the log file, the web report
				// and the dialog.
				StringBuilder sbException = new StringBuilder();
				sbException.AppendLine("<Exception>"); 
				sbException.Append("<Application>"); 
				sbException.Append(Application.ProductName); 
				sbException.AppendLine("</Application>"); 
				sbException.Append("<Version>");

				// Network-deployed copies report the deployment version and others the assembly's
				// product version, and the two can differ for the same build.
				if (ApplicationDeployment.IsNetworkDeployed)
				{
					sbException.Append(ApplicationDeployment.CurrentDeployment.CurrentVersion.ToString());
				}
				else
				{
					sbException.Append(Application.ProductVersion); 
				}

				sbException.AppendLine("</Version>"); 
				sbException.Append("<Date>"); 
				// Only the calendar date is recorded, with no time of day, so entries from one day
				// cannot be ordered by this field.
				sbException.Append(DateTime.Now.ToString("yyyy-MM-dd"));
				sbException.AppendLine("</Date>"); 
				sbException.Append("<Message>"); 
				sbException.Append(e.Message);
				sbException.AppendLine("</Message>"); 
				sbException.Append("<Source>"); 
				sbException.Append(e.Source);
				sbException.AppendLine("</Source>"); 
				sbException.Append("<Type>"); 
				sbException.Append(e.GetType().ToString()); 
				sbException.AppendLine("</Type>"); 
				sbException.Append("<StackTrace>"); 
				sbException.Append(e.StackTrace); 
				sbException.AppendLine("</StackTrace>"); 
	
				// Only one level of inner exception is written; deeper InnerException chains are
				// not walked.
				if (e.InnerException != null)
				{
					sbException.AppendLine("<InnerException>"); 
					sbException.Append("<Message>"); 
					sbException.Append(e.InnerException.Message);
					sbException.AppendLine("</Message>"); 
					sbException.Append("<Source>"); 
					sbException.Append(e.InnerException.Source); 
					sbException.AppendLine("</Source>"); 
					sbException.Append("<Type>"); 
					sbException.Append(e.InnerException.GetType().ToString()); 
					sbException.AppendLine("</Type>"); 
					sbException.Append("<StackTrace>"); 
					sbException.Append(e.InnerException.StackTrace);
					sbException.AppendLine("</StackTrace>"); 
					sbException.AppendLine("</InnerException>"); 
				}
				sbException.AppendLine("</Exception>"); 

				try
				{
					XmlDocument doc = new XmlDocument();

					// A missing file starts a new document with an Exceptions root; an existing
					// file is loaded whole and saved whole again on every error.
					if (!File.Exists(Application.StartupPath + "\\error.log"))
						doc.AppendChild(doc.CreateElement("Exceptions"));
					else
						doc.Load(Application.StartupPath + "\\error.log");

					// If an existing file has no Exceptions root, root is null, the append throws,
					// and the empty catch below drops this entry while the rest of the report goes
					// on.
					XmlNode root = doc.SelectSingleNode("/Exceptions");

					// The fragment is stored as CDATA text rather than parsed into elements, so
					// each entry is one text node under the root.
					root.InnerXml += doc.CreateCDataSection(sbException.ToString()).OuterXml;

					doc.Save(Application.StartupPath + "\\error.log");

				}
				catch
				{
				}

				// The license is loaded here so that its Email can accompany the web report.
				License license = new License();
				license.GetUserLicense();

				// Report the error to the web service
				if (Program.WebServiceHealthOk)
				{
					using (SSPWebServices_ErrorReporting.ErrorReporting er = new SSPWebServices_ErrorReporting.ErrorReporting())
					{
						// Assigning WebRequest.DefaultWebProxy changes the proxy for every later
						// web request in the process, not just this report; local addresses bypass
						// it and the current Windows credentials authenticate to it.
						WebProxy proxy = new WebProxy();
						proxy.BypassProxyOnLocal = true;
						proxy.Credentials = CredentialCache.DefaultNetworkCredentials;
						WebRequest.DefaultWebProxy = proxy;
						er.Proxy = proxy;
						er.Credentials = CredentialCache.DefaultNetworkCredentials;
						er.ReportErrorWithEmailAsync(sbException.ToString(), license.Email);

					}
				}

				// Bei der ErrorReporting-Klasse ExceptionText zuweisen
				ErrorReporting frm = new ErrorReporting(sbException.ToString());
				// The dialog is owned by the main form when one exists; otherwise it opens
				// unowned.
				MainForm form = MainForm.GetMainForm();

				if (form != null)
				{
					frm.ShowDialog(form);
				}
				else
				{
					frm.ShowDialog();
				}

				
			}
			catch (Exception)
			{
				// Reached when any step outside the log-file write throws, the dialog included;
				// body and caption are looked up through FormTranslator in the working language,
				// with English defaults.
				MessageBox.Show(
					FormTranslator.Translate(
					"SELDALIX.SSP.Message.AnUnrecoverableErrorOccuredSaveAndRestart",
					Properties.Settings.Default.WorkingLanguage,
					"An unrecoverable error occured. Please save your work and restart the application."),
					FormTranslator.Translate(
					"SELDALIX.SSP.Text.UnrecoverableError",
					Properties.Settings.Default.WorkingLanguage,
					"Unrecoverable error"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Stop
					);
				
			}

		}

		/// <summary>
		/// Runs the same pipeline as LogError, but message is also handed to the ErrorReporting
		/// dialog; the log file and the web service get only the fragment, without it.
		/// </summary>
		public static void LogErrorWithCustomMsg(string message, Exception e)
		{
			try
			{
				StringBuilder sbException = new StringBuilder();
				sbException.AppendLine("<Exception>");
				sbException.Append("<Application>");
				sbException.Append(Application.ProductName);
				sbException.AppendLine("</Application>");
				sbException.Append("<Version>");

				if (ApplicationDeployment.IsNetworkDeployed)
				{
					sbException.Append(ApplicationDeployment.CurrentDeployment.CurrentVersion.ToString());
				}
				else
				{
					sbException.Append(Application.ProductVersion);
				}

				sbException.AppendLine("</Version>");
				sbException.Append("<Date>");
				sbException.Append(DateTime.Now.ToString("yyyy-MM-dd"));
				sbException.AppendLine("</Date>");
				sbException.Append("<Message>");
				sbException.Append(e.Message);
				sbException.AppendLine("</Message>");
				sbException.Append("<Source>");
				sbException.Append(e.Source);
				sbException.AppendLine("</Source>");
				sbException.Append("<Type>");
				sbException.Append(e.GetType().ToString());
				sbException.AppendLine("</Type>");
				sbException.Append("<StackTrace>");
				sbException.Append(e.StackTrace);
				sbException.AppendLine("</StackTrace>");

				if (e.InnerException != null)
				{
					sbException.AppendLine("<InnerException>");
					sbException.Append("<Message>");
					sbException.Append(e.InnerException.Message);
					sbException.AppendLine("</Message>");
					sbException.Append("<Source>");
					sbException.Append(e.InnerException.Source);
					sbException.AppendLine("</Source>");
					sbException.Append("<Type>");
					sbException.Append(e.InnerException.GetType().ToString());
					sbException.AppendLine("</Type>");
					sbException.Append("<StackTrace>");
					sbException.Append(e.InnerException.StackTrace);
					sbException.AppendLine("</StackTrace>");
					sbException.AppendLine("</InnerException>");
				}
				sbException.AppendLine("</Exception>");

				try
				{
					XmlDocument doc = new XmlDocument();

					if (!File.Exists(Application.StartupPath + "\\error.log"))
						doc.AppendChild(doc.CreateElement("Exceptions"));
					else
						doc.Load(Application.StartupPath + "\\error.log");

					XmlNode root = doc.SelectSingleNode("/Exceptions");

					root.InnerXml += doc.CreateCDataSection(sbException.ToString()).OuterXml;

					doc.Save(Application.StartupPath + "\\error.log");

				}
				catch
				{
				}

				License license = new License();
				license.GetUserLicense();

				// Report the error to the web service
				if (Program.WebServiceHealthOk)
				{
					using (SSPWebServices_ErrorReporting.ErrorReporting er = new SSPWebServices_ErrorReporting.ErrorReporting())
					{
						WebProxy proxy = new WebProxy();
						proxy.BypassProxyOnLocal = true;
						proxy.Credentials = CredentialCache.DefaultNetworkCredentials;
						WebRequest.DefaultWebProxy = proxy;
						er.Proxy = proxy;
						er.Credentials = CredentialCache.DefaultNetworkCredentials;
						er.ReportErrorWithEmailAsync(sbException.ToString(), license.Email);
					}
				}

				// Bei der ErrorReporting-Klasse ExceptionText zuweisen
				ErrorReporting frm = new ErrorReporting(message, sbException.ToString());
				MainForm form = MainForm.GetMainForm();

				if (form != null)
				{
					frm.ShowDialog(form);
				}
				else
				{
					frm.ShowDialog();
				}
			}
			catch (Exception)
			{
				// Unlike LogError, the fallback body text here is a fixed English literal; only
				// the caption is translated.
				MessageBox.Show(
					"An unrecoverable error occured. Please save your work and restart the application.",
					FormTranslator.Translate(
					"SELDALIX.SSP.Text.UnrecoverableError",
					Properties.Settings.Default.WorkingLanguage,
					"Unrecoverable error"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Stop
					);

			}
		}

		/// <summary>
		/// Same as the other custom-message overload except that the dialog is owned by the
		/// caller's parent rather than the main form; a null parent opens it unowned.
		/// </summary>
		public static void LogErrorWithCustomMsg(string message, Form parent, Exception e)
		{
			try
			{
				StringBuilder sbException = new StringBuilder();
				sbException.AppendLine("<Exception>");
				sbException.Append("<Application>");
				sbException.Append(Application.ProductName);
				sbException.AppendLine("</Application>");
				sbException.Append("<Version>");

				if (ApplicationDeployment.IsNetworkDeployed)
				{
					sbException.Append(ApplicationDeployment.CurrentDeployment.CurrentVersion.ToString());
				}
				else
				{
					sbException.Append(Application.ProductVersion);
				}

				sbException.AppendLine("</Version>");
				sbException.Append("<Date>");
				sbException.Append(DateTime.Now.ToString("yyyy-MM-dd"));
				sbException.AppendLine("</Date>");
				sbException.Append("<Message>");
				sbException.Append(e.Message);
				sbException.AppendLine("</Message>");
				sbException.Append("<Source>");
				sbException.Append(e.Source);
				sbException.AppendLine("</Source>");
				sbException.Append("<Type>");
				sbException.Append(e.GetType().ToString());
				sbException.AppendLine("</Type>");
				sbException.Append("<StackTrace>");
				sbException.Append(e.StackTrace);
				sbException.AppendLine("</StackTrace>");

				if (e.InnerException != null)
				{
					sbException.AppendLine("<InnerException>");
					sbException.Append("<Message>");
					sbException.Append(e.InnerException.Message);
					sbException.AppendLine("</Message>");
					sbException.Append("<Source>");
					sbException.Append(e.InnerException.Source);
					sbException.AppendLine("</Source>");
					sbException.Append("<Type>");
					sbException.Append(e.InnerException.GetType().ToString());
					sbException.AppendLine("</Type>");
					sbException.Append("<StackTrace>");
					sbException.Append(e.InnerException.StackTrace);
					sbException.AppendLine("</StackTrace>");
					sbException.AppendLine("</InnerException>");
				}
				sbException.AppendLine("</Exception>");

				try
				{
					XmlDocument doc = new XmlDocument();

					if (!File.Exists(Application.StartupPath + "\\error.log"))
						doc.AppendChild(doc.CreateElement("Exceptions"));
					else
						doc.Load(Application.StartupPath + "\\error.log");

					XmlNode root = doc.SelectSingleNode("/Exceptions");

					root.InnerXml += doc.CreateCDataSection(sbException.ToString()).OuterXml;

					doc.Save(Application.StartupPath + "\\error.log");

				}
				catch
				{
				}

				// As in the other overloads, a failure while loading the license skips web
				// reporting and the dialog and falls through to the message box.
				License license = new License();
				license.GetUserLicense();

				// Report the error to the web service
				if (Program.WebServiceHealthOk)
				{
					using (SSPWebServices_ErrorReporting.ErrorReporting er = new SSPWebServices_ErrorReporting.ErrorReporting())
					{
						WebProxy proxy = new WebProxy();
						proxy.BypassProxyOnLocal = true;
						proxy.Credentials = CredentialCache.DefaultNetworkCredentials;
						WebRequest.DefaultWebProxy = proxy;
						er.Proxy = proxy;
						er.Credentials = CredentialCache.DefaultNetworkCredentials;
						er.ReportErrorWithEmailAsync(sbException.ToString(), license.Email);
					}
				}

				// Bei der ErrorReporting-Klasse ExceptionText zuweisen
				ErrorReporting frm = new ErrorReporting(message, sbException.ToString());

				if (parent != null)
				{
					frm.ShowDialog(parent);
				}
				else
				{
					frm.ShowDialog();
				}
			}
			catch (Exception)
			{
				MessageBox.Show(
					"An unrecoverable error occured. Please save your work and restart the application.",
					FormTranslator.Translate(
					"SELDALIX.SSP.Text.UnrecoverableError",
					Properties.Settings.Default.WorkingLanguage,
					"Unrecoverable error"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Stop
					);

			}
		}

		/// <summary>
		/// Repeated calls don't stack handlers: an existing subscription is removed first, so only
		/// one OnThreadException subscription remains.
		/// </summary>
		public static void ActivateGlobalErrorHandling()
		{
			if (m_exhGlobal != null)
			{
				DeactivateGlobalErrorHandling();
			}

			m_exhGlobal = new ThreadExceptionEventHandler (OnThreadException);
			Application.ThreadException += m_exhGlobal;
		}

		/// <summary>
		/// Can be called while inactive, since removing a null delegate from the event does
		/// nothing.
		/// </summary>
		public static void DeactivateGlobalErrorHandling()
		{
			Application.ThreadException -= m_exhGlobal;
			m_exhGlobal = null;
		}

		/// <summary>
		/// Application.ThreadException fires for unhandled exceptions on Windows Forms UI threads;
		/// each one is logged and shown through LogError, after which the message loop carries on.
		/// </summary>
		public static void OnThreadException(
			object sender, ThreadExceptionEventArgs args)
		{
			Exception e = args.Exception;
			LogError(e);
		}
	}
}
