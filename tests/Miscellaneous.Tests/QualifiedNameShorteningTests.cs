/*
 * Checks both name-shortening functions against widths measured with the same Graphics and font
 * that the functions receive, so the pixel limits match exactly. Each cut case asserts only the
 * kept start, the kept end and that the result fits, because the exact cut point depends on font
 * metrics.
 */
using System;
using System.Drawing;
using Xunit;

namespace Vector.CANalyzer.Miscellaneous.Tests
{
    public class QualifiedNameShorteningTests : IDisposable
    {
        const string QualifiedName = "PowertrainBus::EngineControlNode::EngineStatusMessage";
        const string MessageName = "EngineStatusMessage";

        /// <summary>
        /// The bitmap exists only to give a Graphics for measuring, and it outlives that Graphics.
        /// </summary>
        readonly Bitmap bitmap = new Bitmap(1, 1);
        readonly Graphics g;
        readonly Font font = new Font(FontFamily.GenericSansSerif, 10);

        public QualifiedNameShorteningTests()
        {
            g = Graphics.FromImage(bitmap);
        }

        public void Dispose()
        {
            font.Dispose();
            g.Dispose();
            bitmap.Dispose();
        }

        int Width(string text)
        {
            // Rounds up, so a name measuring 100.2 pixels needs width 101. Passing Width(name)
            // therefore always gives at least the measured width.
            return (int)Math.Ceiling(g.MeasureString(text, font).Width);
        }

        void AssertCutToFit(string start, string end, int width, string result)
        {
            Assert.StartsWith(start, result);
            Assert.EndsWith(end, result);
            Assert.True(Width(result) <= width, result);
        }

        [Fact]
        public void NamesThatFitComeBackUnchanged()
        {
            // The width is exactly the name's own, so no shortening may happen.
            int width = Width(QualifiedName);
            Assert.Equal(QualifiedName, QualifiedNameShortening.ShortenQualifiedMessageName(QualifiedName, g, font, width, ShorteningDirection.ShortenFromLeft));
            Assert.Equal(MessageName, QualifiedNameShortening.ShortenMessageName(MessageName, g, font, Width(MessageName), ShorteningDirection.ShortenFromRight));
        }

        [Fact]
        public void QualifiedNameIsCutInItsPathWhileTheMessageNameFits()
        {
            // Leaves room for "...", the whole message name and about one path segment. The
            // expected result keeps the message name intact and cuts the path, keeping its start
            // "Pow".
            int width = Width("..." + MessageName) + Width("PowertrainBus");
            AssertCutToFit("Pow", "..." + MessageName, width,
                QualifiedNameShortening.ShortenQualifiedMessageName(QualifiedName, g, font, width, ShorteningDirection.ShortenFromLeft));
        }

        [Fact]
        public void QualifiedNameTooNarrowForItsMessageNameIsCutByDirection()
        {
            // Too narrow for "..." plus the full message name, so the path goes and the message
            // name itself is cut. From the left it keeps "Message"; from the right it keeps the
            // path ellipsis plus "Engine" and ends in "...".
            int width = Width("...EngineStatus");

            AssertCutToFit("...", "Message", width, QualifiedNameShortening.ShortenQualifiedMessageName(QualifiedName, g, font, width, ShorteningDirection.ShortenFromLeft));
            AssertCutToFit("...Engine", "...", width, QualifiedNameShortening.ShortenQualifiedMessageName(QualifiedName, g, font, width, ShorteningDirection.ShortenFromRight));
        }

        [Fact]
        public void MessageNameIsCutByDirectionAndFits()
        {
            // Narrower than the message name, so the message name alone is cut, with the ellipsis
            // on the side named by the direction.
            int width = Width("EngineStatus");

            AssertCutToFit("...", "Message", width, QualifiedNameShortening.ShortenMessageName(MessageName, g, font, width, ShorteningDirection.ShortenFromLeft));
            AssertCutToFit("Engine", "...", width, QualifiedNameShortening.ShortenMessageName(MessageName, g, font, width, ShorteningDirection.ShortenFromRight));
        }
    }
}
