/*
 * Administrator rights: a process that is not an administrator starts the program again with the
 * "runas" verb and ends; an administrator goes on.
 */
using System;
using System.Diagnostics;
using System.Security.Principal;
using System.Windows.Forms;

namespace GerenciadorImpressao.Controllers
{
	public class SistemaController
	{
		public void SolicitarPrivilégiosAdministrativos()
		{
			WindowsPrincipal principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
			if (!principal.IsInRole(WindowsBuiltInRole.Administrator))
			{
				Process.Start(new ProcessStartInfo(Application.ExecutablePath) { Verb = "runas", UseShellExecute = true });
				Environment.Exit(0);
			}
		}
	}
}
