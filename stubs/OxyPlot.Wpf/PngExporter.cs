// Stand-in for OxyPlot.Wpf's PNG export, which needs WPF; WPF doesn't run here and the package isn't
// served. It renders the model with OxyPlot.Core's SvgExporter and rasterises that SVG into the PNG
// with the Svg package (System.Drawing; libgdiplus under Mono).
using System.Drawing;
using System.IO;
using OxyPlot;
using Svg;

namespace OxyPlot.Wpf
{
    public class PngExporter : IExporter
    {
        public int Width { get; set; } = 700;
        public int Height { get; set; } = 400;
        public OxyColor Background { get; set; } = OxyColors.White;

        public void Export(IPlotModel model, Stream stream)
        {
            var svg = new SvgExporter { Width = Width, Height = Height }.ExportToString(model);
            var document = SvgDocument.FromSvg<SvgDocument>(svg);
            using (var bitmap = new Bitmap(Width, Height))
            {
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(Color.FromArgb(Background.A, Background.R, Background.G, Background.B));
                    document.Draw(graphics);
                }
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            }
        }
    }

    public static class ExporterExtensions
    {
        public static void ExportToFile(this IExporter exporter, IPlotModel model, string path)
        {
            using (var stream = File.Create(path))
            {
                exporter.Export(model, stream);
            }
        }
    }
}
