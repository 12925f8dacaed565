/*
 * Extension methods that normalize text: one strips accent marks, and the other trims spaces
 * around a file's base name while keeping its directory and extension.
 */
using System.Globalization;
using System.IO;
using System.Text;

namespace GalteTix.Converters
{
    public static class StringHelper
    {
        public static string RemoveAccents(this string strFrom)
        {
            // Decomposition splits an accented letter into a base letter plus combining marks, and
            // the loop drops the marks, so "Café" gives "Cafe". The result is not recomposed.
            string strFromFormD = strFrom.Normalize(NormalizationForm.FormD);
            StringBuilder stringBuilder = new StringBuilder();

            foreach (char charFormD in strFromFormD.ToCharArray())
            {
                UnicodeCategory unicodeCategory = CharUnicodeInfo.GetUnicodeCategory(charFormD);

                if (unicodeCategory != UnicodeCategory.NonSpacingMark)
                {
                    stringBuilder.Append(charFormD);
                }
            }

            return stringBuilder.ToString();
        }

        public static string RemoveSpaceAtBeginingAndAtEndFilename(this string filename)
        {
            // Trim des espaces au debut et à la fin d'un path/filename (important car pb detecter pour thumbnail des cinema 4d).
            string directory = Path.GetDirectoryName(filename);
            string fileWithoutExtension = Path.GetFileNameWithoutExtension(filename);
            string extension = Path.GetExtension(filename);

            // For a bare name such as " notes .txt" the directory is empty, so no separator is
            // added and the result is "notes.txt". Spaces after the last dot belong to the
            // extension and are kept.
            if (directory != "")
                directory += Path.DirectorySeparatorChar;

            filename = directory + fileWithoutExtension.Trim() + extension;

            return filename;
        }
    }
}
