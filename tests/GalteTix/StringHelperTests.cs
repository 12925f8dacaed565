/*
 * Checks two string extensions from GalteTix.Converters. The first removes accents by dropping
 * combining marks, and the second trims spaces from a file name without touching its folder or its
 * extension.
 */
using System.IO;
using GalteTix.Converters;
using Xunit;

namespace Tests.GalteTix
{
    public class StringHelperTests
    {
        [Fact]
        public void RemoveAccentsDropsCombiningMarksOnly()
        {
            // É, é and à decompose into a base letter plus a combining mark and lose the mark. Ø
            // has no such decomposition, so it is kept as is.
            Assert.Equal("Ete deja vu, Øresund", "Été déjà vu, Øresund".RemoveAccents());
        }

        [Fact]
        public void FilenameIsTrimmedButNotItsFolderNorExtension()
        {
            // The name part " a b " is trimmed on both sides, giving "a b.txt".
            Assert.Equal("a b.txt", " a b .txt".RemoveSpaceAtBeginingAndAtEndFilename());

            string folder = " dir ";
            // Only the name " a " is trimmed, to "a". The folder " dir " keeps its spaces, and so
            // does the extension ". txt".
            Assert.Equal(folder + Path.DirectorySeparatorChar + "a. txt", Path.Combine(folder, " a . txt").RemoveSpaceAtBeginingAndAtEndFilename());
        }
    }
}
