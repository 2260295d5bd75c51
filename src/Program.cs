/*
 * Starts the application: sets up Windows Forms rendering and runs the main form, passing the
 * first command-line argument as the file to print, or null when there is none.
 */
using System;
using System.Windows.Forms;

namespace GerenciadorImpressao
{
    internal static class Program
    {

		/// <summary>
		/// Ponto de entrada principal para o aplicativo.
		/// </summary>
		[STAThread]
        static void Main(string[] args)
        {
#if !NETFRAMEWORK
			Application.SetHighDpiMode(HighDpiMode.SystemAware);
#endif
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			String fileName = null;
			if ( args != null && args.Length >0 )
			{
					fileName = args[0];
			}
			Application.Run(new TelaInicial(fileName));
		}
    }
}
