/*
 * Builds text elements whose text comes from a rule of parts, and checks how the parts give, step,
 * pad and parse their values. Element adds the element to the canvas, lets each factory build a
 * part bound to that element, and sets the rule's string form on the element. Part fixes every
 * constructor argument except value, kind, direction, step and format. Tests follow the text
 * through Redraw, ToNextValues, SetShareValue and the parse calls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LabelExpert;
using Xunit;

namespace LabelExpert.Tests
{
    public class SequenceTests
    {
        static Sequence Part(BaseElement be, string name, string value, Sequence.DataSourceType type, bool asc, int step, string format)
        {
            // value is the part's starting text, asc and step its counting direction and
            // increment, and format the date format for date parts.
            Sequence s = new Sequence(be, value, type, "0123456789", asc, step, 1, false, "99", "00", format, false, 1, "day", "", "");
            s.SequenceName = name;
            return s;
        }

        static NormalTextElement Element(Canvas canvas, params Func<BaseElement, Sequence>[] parts)
        {
            NormalTextElement te = new NormalTextElement { Size = new SizeF(60, 8) };
            canvas.AddElement(te);
            SequenceRuler rule = new SequenceRuler();
            foreach (var part in parts)
                rule.AddSequence(part(te));
            te.SetSNRuler(rule.ToString());
            return te;
        }

        [Fact]
        public void RulesOfFixedDateCountingAndReferencePartsGiveAndStepTheirTexts()
        {
            Canvas canvas = Host.Canvas(out Form form);
            // The day part has Offset set with a step of 1, so it shows the date one day ahead.
            string tomorrow = DateTime.Now.AddDays(1).ToString("yyyyMMdd");
            NormalTextElement lot = Element(canvas,
                be => Part(be, "fix", "LOT-", Sequence.DataSourceType.FixedValue, true, 1, ""),
                be => { Sequence d = Part(be, "day", "", Sequence.DataSourceType.DateTime, true, 1, "yyyyMMdd"); d.Offset = true; return d; },
                be => Part(be, "up", "19", Sequence.DataSourceType.Sequence, true, 15, ""));
            NormalTextElement copy = Element(canvas,
                be => { Sequence r = Part(be, "ref", "19", Sequence.DataSourceType.Refrence, true, 1, ""); r.ReferenceName = "up"; return r; },
                be => Part(be, "down", "05", Sequence.DataSourceType.Sequence, false, 15, ""));
            canvas.Redraw();

            Assert.Equal("LOT-" + tomorrow + "19", lot.Text);
            // The counter steps 19 + 15 = 34, while the day part keeps its date.
            canvas.ToNextValues();
            Assert.Equal("LOT-" + tomorrow + "34", lot.Text);
            // copy joins the reference to up (34) with a counter going down by 15 from 05, which
            // wraps round to 90 in two digits.
            Assert.Equal("3490", copy.Text);
            Assert.True(canvas.SetShareValue("up", "42"));
            // Setting up's shared value moves the reference at once, without stepping the counter.
            Assert.Equal("4290", copy.Text);
            canvas.ToNextValues();
            // One more step gives up 42 + 15 = 57 and down 90 − 15 = 75.
            Assert.Equal("5775", copy.Text);
            form.Close();
        }

        [Fact]
        public void AScriptPartIsCompiledAndGivesTheNextValue()
        {
            Canvas canvas = Host.Canvas(out Form form);
            NormalTextElement te = Element(canvas, be =>
            {
                Sequence s = Part(be, "s", "A", Sequence.DataSourceType.Script, true, 1, "");
                // The script gets the part's value as p1, so A becomes AB on the next step.
                s.CSharpScript = "return p1 + \"B\";";
                return s;
            });
            canvas.Redraw();
            canvas.ToNextValues();
            Assert.Equal("AB", te.Text);
            form.Close();
        }

        [Fact]
        public void FillPadsOnlyShortValuesAndOnlyInAFillMode()
        {
            Canvas canvas = Host.Canvas(out Form form);
            NormalTextElement te = Element(canvas, be => Part(be, "n", "1", Sequence.DataSourceType.FixedValue, true, 1, ""));
            Sequence n = te.allSequences[0];
            n.MinLen = 3;
            n.FillChar = "0";
            // With no fill mode, the minimum length has no effect.
            n.FillMode = "none";
            canvas.SetShareValue("n", "7");
            Assert.Equal("7", te.Text);
            n.FillMode = "left";
            canvas.SetShareValue("n", "7");
            // Left fill pads 7 to three characters with the fill character.
            Assert.Equal("007", te.Text);
            canvas.SetShareValue("n", "1234");
            // A value longer than MinLen is neither padded nor cut.
            Assert.Equal("1234", te.Text);
            form.Close();
        }

        [Fact]
        public void MalformedDateAndOutOfRuleValuesAreRejected()
        {
            Canvas canvas = Host.Canvas(out Form form);
            NormalTextElement te = Element(canvas,
                be => Part(be, "d", "20240305", Sequence.DataSourceType.DateTime, true, 1, "yyyyMMdd"),
                be => Part(be, "c", "12", Sequence.DataSourceType.Sequence, true, 1, ""));
            List<string> shown = new List<string>();
            using (Host.CloseMessages(shown))
            {
                // ParseShareValue checks a single part; ParseVarValue checks the whole text, split
                // into the date's eight characters and the two-digit counter.
                Assert.True(canvas.ParseShareValue("d", "20241231"));
                // Month 13 is not a date.
                Assert.False(canvas.ParseShareValue("d", "20241345"), "date");
                // Letters in the counter and texts of nine or thirteen characters are all refused,
                // because the whole text must be exactly ten characters.
                Assert.False(canvas.ParseVarValue(te.Name, "20241231AB"), "var");
                Assert.False(canvas.ParseVarValue(te.Name, "202412311"), "short");
                Assert.False(canvas.ParseVarValue(te.Name, "2024123112345"), "long");
            }
            // Each refusal shows one message and the accepted value shows none.
            Assert.Equal(4, shown.Count);
            // The text still shows the starting values, so none of the parses changed it.
            Assert.Equal("2024030512", te.Text);
            form.Close();
        }
    }
}
