/*
 * Snapshot of a printer's name, default paper size and printable area in plain properties that
 * serialise to JSON.
 */
using System.Drawing.Printing;

namespace GerenciadorImpressao.models
{
    public class PrinterInfo
    {
        public string? Nome { get; set; }
        public string? TamanhoFolhaPadrao { get; set; }
        public PrintableArea? AreaImprimivel { get; set; }

        /// <summary>
        /// Builds a new object from the given settings and ignores the instance it is called on;
        /// the printable area values are in hundredths of an inch, as PageSettings reports them.
        /// </summary>
        public PrinterInfo ConvertPrinterSettingsToPrinterInfo(PrinterSettings printerSettings)
        {
            return new PrinterInfo
            {
                Nome = printerSettings.PrinterName,
                TamanhoFolhaPadrao = printerSettings.DefaultPageSettings.PaperSize.ToString(),
                AreaImprimivel = new PrintableArea
                {
                    X = printerSettings.DefaultPageSettings.PrintableArea.X,
                    Y = printerSettings.DefaultPageSettings.PrintableArea.Y,
                    Width = printerSettings.DefaultPageSettings.PrintableArea.Width,
                    Height = printerSettings.DefaultPageSettings.PrintableArea.Height,
                }
            };

        }
    }
    public class PrintableArea
    {
        public float X { get; set; }
        public float Y { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
    }
}
