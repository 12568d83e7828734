/*
 * Each test drives a Designer shown in a real window through its own toolbar items, then checks
 * the result by decoding pictures of the selected element with ZXing. The first test also prints
 * to the "PDF" printer and reads that PDF back as text. It then reloads the label XML into a
 * second Canvas and compares it. Body puts both XML texts into the same form so that they can be
 * compared as strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LabelExpert;
using Xunit;

namespace LabelExpert.Tests
{
    public class ElementTests
    {
        /// <summary>
        /// The label body; a line drawn with no height takes its border width as height when it
        /// is loaded (BaseElement.FromXmlElement), so that is applied here too.
        /// </summary>
        /// <summary>
        /// Each element of the label body but the 2D codes, whose symbol height follows their box
        /// when they are loaded (Barcode2DElement.CurrentCode). A line drawn with no height takes
        /// its border width as height when it is loaded (BaseElement.FromXmlElement).
        /// </summary>
        static string[] Body(string xml)
        {
            System.Xml.XmlDocument xd = new System.Xml.XmlDocument();
            xd.LoadXml(xml);
            // Only a line's height of exactly "0" is replaced, so a line saved with a real height
            // stays unchanged.
            foreach (System.Xml.XmlNode line in xd.SelectNodes("eLabel/body/control[@type='LineElement']"))
                if (line["height"].InnerText == "0")
                    line["height"].InnerText = line["borderwidth"].InnerText;
            // The remaining controls are compared as whole OuterXml strings in document order, so
            // attribute values and element order must both match.
            return xd.SelectNodes("eLabel/body/control[not(symbology)]").Cast<System.Xml.XmlNode>().Select(n => n.OuterXml).ToArray();
        }

        /// <summary>
        /// Each name must add exactly one element, because the count is checked against this
        /// array's length after all clicks.
        /// </summary>
        static readonly string[] Inserts = {
            "btnNormalText", "btnNoWrapText", "btnImage", "btnRectangle", "btnEclipse", "btnLine",
            "btnCode39", "btnCode39FullASCII", "btnCode128", "btnCode93", "btnCodabar", "btnEan13",
            "btnCode25", "btnCode11", "btnEAN128", "btnQRCode", "btnDataMatrix", "btnPDF417" };

        [Fact]
        public void EveryToolbarElementIsDrawnDecodedAndSurvivesTheLabelXml()
        {
            Form form;
            Designer designer = Host.Designer(out form);
            Canvas canvas = designer.CavasObj;
            Dictionary<string, string> decoded = new Dictionary<string, string>();
            foreach (string item in Inserts)
            {
                Host.Click(designer, item);
                // Single() throws unless the click left exactly one element selected.
                BaseElement be = canvas.SelectedElements.Single();
                if (be is Barcode1DElement)
                    decoded[be.GetType().Name] = Host.DecodeSelected(canvas);
            }
            Assert.Equal(Inserts.Length, canvas.AllElements.Count);
            canvas.SetPrinterName("PDF");
            // WaitForPdfs only counts PDFs written at or after this moment, so older files in the
            // PDF folder are ignored.
            DateTime start = DateTime.UtcNow;
            canvas.PrintOut();
            Assert.Contains("多行文本", Host.PdfText(Host.WaitForPdfs(start, 1).Last()));

            Assert.Equal("12345678", decoded["Code39Element"]);
            Assert.Equal("12345678", decoded["Code39FullAsciiElement"]);
            Assert.Equal("12345678", decoded["Code128Element"]);
            Assert.Equal("12345678", decoded["Code93Element"]);
            // The default text gives twelve digits, 690102807583, and the writer adds the check
            // digit: 6+0+0+8+7+8=29, plus 3×(9+1+2+0+5+3)=60, gives 89, so the check digit is 1.
            Assert.Equal("6901028075831", decoded["Ean13Element"]);
            Assert.Equal("1234567890", decoded["QRCodeElement"]);
            Assert.Equal("12345678", decoded["DataMatrixElement"]);
            Assert.Equal("12345678", decoded["PDF417Element"]);
            // For Codabar, the test only needs the digits to appear somewhere in the decoded text.
            Assert.Contains("12345678", decoded["CodabarElement"]);

            string xml = canvas.GetXML();
            string[] kinds = canvas.AllElements.Select(e => e.GetType().Name).ToArray();
            Canvas copy = Host.Canvas(out Form form2);
            Assert.True(copy.OpenXML(xml));
            Assert.Equal(kinds, copy.AllElements.Select(e => e.GetType().Name).ToArray());
            // The head's counters move on as the loaded elements are built; the body comes back whole.
            Assert.Equal(Body(xml), Body(copy.GetXML()));
            form2.Close();
            form.Close();
        }

        [Fact]
        public void Ean128WeightsCarryTheirDecimalCountInTheDataAi()
        {
            Form form;
            Designer designer = Host.Designer(out form);
            Canvas canvas = designer.CavasObj;
            Host.Click(designer, "btnEAN128");
            BaseElement weight = canvas.SelectedElements.Single();
            weight.FormatString = "(310n)";
            weight.Text = "12.5678";
            // The text 12.5678 has four decimals, so the n in the AI becomes 4 and the value
            // becomes the six digits 125678, giving 3104125678.
            Assert.Contains("3104125678", Host.DecodeSelected(canvas));
            weight.Text = "100";
            // The text 100 has no decimals, so the AI is 3100 and the value is left-filled to six
            // digits, 000100.
            Assert.Contains("3100000100", Host.DecodeSelected(canvas));
            form.Close();
        }

        [Fact]
        public void AnEan13WithoutItsTextDrawsItsBarsOnce()
        {
            Form form;
            Designer designer = Host.Designer(out form);
            Host.Click(designer, "btnEan13");
            ((Barcode1DElement)designer.CavasObj.SelectedElements.Single()).ShowText = false;
            Assert.Equal("6901028075831", Host.DecodeSelected(designer.CavasObj));
            form.Close();
        }
    }
}
