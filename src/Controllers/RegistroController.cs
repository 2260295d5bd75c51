/*
 * File associations in the registry: the extension names a file type whose open command starts
 * the running program with the file, which is print mode. Exceptions go to the caller.
 */
using GerenciadorImpressao.models;
using Microsoft.Win32;
using System.Windows.Forms;

namespace GerenciadorImpressao.Controllers
{
	public class RegistroController
	{
		private GerenciadorLog log;

		public void AlterarRegistro(string extensao)
		{
			string tipo = $"GerenciadorImpressao{extensao}";
			using (RegistryKey chave = Registry.ClassesRoot.CreateSubKey(extensao))
			{
				chave.SetValue("", tipo);
			}
			using (RegistryKey comando = Registry.ClassesRoot.CreateSubKey($@"{tipo}\shell\open\command"))
			{
				comando.SetValue("", $"\"{Application.ExecutablePath}\" \"%1\"");
			}
			log = new GerenciadorLog("AlterarRegistro", $"{extensao} {tipo}");
		}
	}
}
