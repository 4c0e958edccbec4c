using System;
using System.Drawing;
using Xunit;

namespace Vector.CANalyzer.Miscellaneous.Tests
{
    public class QualifiedNameShorteningTests : IDisposable
    {
        const string QualifiedName = "PowertrainBus::EngineControlNode::EngineStatusMessage";
        const string MessageName = "EngineStatusMessage";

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
            return (int)Math.Ceiling(g.MeasureString(text, font).Width);
        }

        [Fact]
        public void NamesThatFitComeBackUnchanged()
        {
            int width = Width(QualifiedName);
            Assert.Equal(QualifiedName, QualifiedNameShortening.ShortenQualifiedMessageName(QualifiedName, g, font, width, ShorteningDirection.ShortenFromLeft));
            Assert.Equal(MessageName, QualifiedNameShortening.ShortenMessageName(MessageName, g, font, Width(MessageName), ShorteningDirection.ShortenFromRight));
        }

        [Fact]
        public void QualifiedNameIsCutInItsPathWhileTheMessageNameFits()
        {
            int width = Width("..." + MessageName) + Width("PowertrainBus");
            string result = QualifiedNameShortening.ShortenQualifiedMessageName(QualifiedName, g, font, width, ShorteningDirection.ShortenFromLeft);

            Assert.StartsWith("Pow", result);
            Assert.EndsWith("..." + MessageName, result);
            Assert.True(Width(result) <= width, result);
        }

        [Fact]
        public void QualifiedNameTooNarrowForItsMessageNameIsCutByDirection()
        {
            int width = Width("...EngineStatus");

            string left = QualifiedNameShortening.ShortenQualifiedMessageName(QualifiedName, g, font, width, ShorteningDirection.ShortenFromLeft);
            Assert.StartsWith("...", left);
            Assert.EndsWith("Message", left);
            Assert.True(Width(left) <= width, left);

            string right = QualifiedNameShortening.ShortenQualifiedMessageName(QualifiedName, g, font, width, ShorteningDirection.ShortenFromRight);
            Assert.StartsWith("...Engine", right);
            Assert.EndsWith("...", right);
            Assert.True(Width(right) <= width, right);
        }

        [Fact]
        public void MessageNameIsCutByDirectionAndFits()
        {
            int width = Width("EngineStatus");

            string left = QualifiedNameShortening.ShortenMessageName(MessageName, g, font, width, ShorteningDirection.ShortenFromLeft);
            Assert.StartsWith("...", left);
            Assert.EndsWith("Message", left);
            Assert.True(Width(left) <= width, left);

            string right = QualifiedNameShortening.ShortenMessageName(MessageName, g, font, width, ShorteningDirection.ShortenFromRight);
            Assert.StartsWith("Engine", right);
            Assert.EndsWith("...", right);
            Assert.True(Width(right) <= width, right);
        }
    }
}
