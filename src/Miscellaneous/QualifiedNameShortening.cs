using System;
using System.Drawing;
using System.Text;

namespace Vector.CANalyzer.Miscellaneous
{
    // Class consists of methods for shortening a qualified message name as it has to fit in "maxWidth".
    public static class QualifiedNameShortening
    {
        //Default ellipsis string
        private static readonly string ellipsis = "...";

        // Default minimum length of a Message or its qualified name
        private static readonly int minimumNameLength = 3;

        //This function shortens the qualified message name as it has fit in the "maxWidth"
        public static string ShortenQualifiedMessageName(string qualifiedName, Graphics g, Font targetFont, int maxWidth, ShorteningDirection direction)
        {
            //If the qualified name fits the allocated space (max width) use it as is  
            if (DoesStringFit(qualifiedName, g, targetFont, maxWidth))
            {
                return qualifiedName;
            }

            //Search the last occurrence of '::'
            int colonIndex = qualifiedName.LastIndexOf("::");

            //Split the path and message name as prefix and suffix
            string prefix = qualifiedName.Substring(0, colonIndex + 2);
            // The prefix keeps the trailing "::". The suffix is only the message name.
            string suffix = qualifiedName.Substring(colonIndex + 2);

            string shortSuffix = ellipsis + suffix;

            //If the path length can be shortened limiting it with a ellipsis				
            if (DoesStringFit(shortSuffix, g, targetFont, maxWidth))
            {
                //Keep the suffix as is and shorten the prefix to the remaining width
                SizeF suffixMeasure = g.MeasureString(suffix, targetFont);
                // The prefix gets whatever width the bare suffix leaves. For example, maxWidth 200
                // and a suffix measuring 61.3 px leaves 200 - 62 = 138.
                int freeWidth = maxWidth - (int)Math.Ceiling(suffixMeasure.Width);

                // Up to the whole prefix may be cut. In that case the result is the ellipsis plus
                // the suffix, which was just shown to fit.
                string shortPrefix = FindLongestFittingName(prefix, g, targetFont, freeWidth, prefix.Length, ShorteningDirection.ShortenFromRight);

                return shortPrefix + suffix;
            }
            //Since the suffix itself couldn't be limited to fit in the maxWidth, shorten it accordingly
            else
            {
                // shortSuffix is the suffix plus one ellipsis, so this equals suffix.Length -
                // minimumNameLength. For "EngineData", 13 - 3 - 3 = 7, which leaves three name
                // characters.
                int maxCharsToCut = shortSuffix.Length - minimumNameLength - ellipsis.Length;

                return FindLongestFittingName(shortSuffix, g, targetFont, maxWidth, maxCharsToCut, direction);
            }
        }

        //Shortens the Message name if exceeds maxWidth
        public static string ShortenMessageName(string messageName, Graphics g, Font targetFont, int maxWidth, ShorteningDirection direction)
        {
            //If the qualified name fits the allocated space (max width) use it as is  
            if (DoesStringFit(messageName, g, targetFont, maxWidth))
            {
                return messageName;
            }

            // At least minimumNameLength characters are kept. If even those plus the ellipsis are
            // too wide, the result still exceeds maxWidth.
            return FindLongestFittingName(messageName, g, targetFont, maxWidth, messageName.Length - minimumNameLength, direction);
        }

        //Private helper functions

        //Finds the maximum width fitting characters 
        private static string FindLongestFittingName(string originalString, Graphics g, Font targetFont, int maxWidth, int maxCharsToCut, ShorteningDirection direction)
        {
            // Binary search on the cut count. Each round halves the step, rounded, and cuts less
            // after a fit and more after a miss. For example, maxCharsToCut 10 gives steps 5, 3,
            // 1, 1. A maxCharsToCut of 0 returns the string unchanged.
            int numberOfCharsToCut = maxCharsToCut - 1;

            bool isSearchGradient = true;
            int searchMultiplier = 2;

            string shortstring = originalString;

            while (true)
            {
                int searchExcursion = (maxCharsToCut + searchMultiplier / 2) / searchMultiplier;

                //If the search excursion length hits zero, search limit has been reached 
                if (searchExcursion == 0)
                {
                    // If the last try was too wide, one more character is cut, and the result is
                    // not measured again.
                    if (!isSearchGradient)
                    {
                        numberOfCharsToCut++;
                        shortstring = ShortenString(originalString, numberOfCharsToCut, direction);
                    }
                    return shortstring;
                }

                //To hit minimum Width starts with max length
                if (isSearchGradient)
                {
                    numberOfCharsToCut = (searchExcursion <= numberOfCharsToCut) ? (numberOfCharsToCut - searchExcursion) : 0;
                }
                else
                {
                    numberOfCharsToCut += searchExcursion;				
                }

                shortstring = ShortenString(originalString, numberOfCharsToCut, direction);
                isSearchGradient = DoesStringFit(shortstring, g, targetFont, maxWidth);

                searchMultiplier *= 2;
            }
        }

        //Checks whether the string Fits maximum Width
        private static bool DoesStringFit(string stringToCheck, Graphics g, Font targetFont, int maxWidth)
        {
            // The width is rounded up before comparing, so a fractional overshoot counts as not
            // fitting.
            return Math.Ceiling(g.MeasureString(stringToCheck, targetFont).Width) <= maxWidth;
        }

        //Shortens the string depending upon the desired Direction
        private static string ShortenString(string originalString, int numberOfCharsToCut, ShorteningDirection direction)
        {
            // A zero or negative cut returns the string unchanged, without an ellipsis.
            if (numberOfCharsToCut > 0)
            {
                StringBuilder shortStringBuilder = new StringBuilder(originalString);
                // The clamp keeps Remove within the string. The result is original length minus
                // cut plus three ellipsis characters.
                numberOfCharsToCut = Math.Min(originalString.Length, numberOfCharsToCut);

                if (direction == ShorteningDirection.ShortenFromLeft)
                {
                    shortStringBuilder.Remove(0, numberOfCharsToCut);

                    shortStringBuilder.Insert(0, ellipsis);
                }
                else if (direction == ShorteningDirection.ShortenFromRight)
                {
                    shortStringBuilder.Remove(originalString.Length - numberOfCharsToCut, numberOfCharsToCut);

                    shortStringBuilder.Append(ellipsis);
                }

                // Any direction other than the two handled returns an unmodified copy.
                return shortStringBuilder.ToString();
            }

            return originalString;
        }
    }
}
