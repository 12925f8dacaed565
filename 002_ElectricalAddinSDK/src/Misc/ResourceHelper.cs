using System;
using ElectricalAddinSDK.ElectricalApiOverlay;
using ElectricalAddinSDK.General;
using EwAPI;

namespace ElectricalAddinSDK.Misc
{
    /// <summary>
    /// Reads the host's common UI strings. Every method returns an empty string rather than null.
    /// </summary>
    public class ResourceHelper
    {
        /// <summary>
        /// Return the ewSTRxx text, only works with EW_STR_1 to EW_STR_20
        /// </summary>
        /// <param name="nResID">The text resource to return</param>
        /// <returns>Requested text resource</returns>
        public static string LoadStrEwiUiRc(EwUiCommonResourceText nResID)
        {
            // The result is an empty string when the registered EwAPIX is null or the call returns
            // null. The error code is ignored.
            return ServiceContainer.Get<EwAPIX>()?.loadUiCommonString(nResID, out _) ?? "";
        }

        #region UiCommonResource Helper

        /// <summary>
        /// Return the EwUiCommonResourceText title, only works with EW_STR_* from the UiCommonResources.h file.
        /// It's an array of two strings, first line being the caption and second being the title.
        /// So we return index 1 to have the title.
        /// 
        /// E.g.
        /// 
        ///        k_EW_STR_3DX_PROJECT_MRMLOCAL =
        ///            (
        ///            "Specify the following information for this project:\n Create new Electrical project",Create Electrical Project,Creates then local MRM of the electrical project
        ///            ),
        ///
        /// will return 'Create Electrical Project'
        /// </summary>
        /// <param name="ewUiCommonResourceText">The text resource to return</param>
        /// <returns>Requested text resource title</returns>
        public static string LoadUiCommonStringTitle(EwUiCommonResourceText ewUiCommonResourceText)
        {
            string ewStr = LoadStrEwiUiRc(ewUiCommonResourceText);
            string[] fields = ewStr?.Split('\n');
            // Returns the text between the first and second '\n', e.g. "Caption\nTitle" gives
            // "Title". A string with no newline gives an empty title.
            return (fields != null && fields.Length > 1 ? fields[1] : null) ?? "";
        }

        /// <summary>
        /// Return the EwUiCommonResourceText caption, only works with EW_STR_* from the UiCommonResources.h file.
        /// It's an array of two strings, first line being the caption and second being the title.
        /// So we return index 0 to have the caption.
        /// 
        /// E.g.
        /// 
        ///        k_EW_STR_3DX_PROJECT_MRMLOCAL =
        ///            (
        ///            "Specify the following information for this project:\n Create new Electrical project",Create Electrical Project,Creates then local MRM of the electrical project
        ///            ),
        ///
        /// will return 'Specify the following information for this project: Create new Electrical project'
        /// </summary>
        /// <param name="ewUiCommonResourceText">The text resource to return</param>
        /// <returns>Requested text resource caption</returns>
        public static string LoadUiCommonStringDescription(EwUiCommonResourceText ewUiCommonResourceText)
        {
            string ewStr = LoadStrEwiUiRc(ewUiCommonResourceText);
            string[] fields = ewStr?.Split('\n');
            // Returns everything before the first '\n', or the whole string when there is none.
            // ewStr is never null here, so this is never empty by accident.
            return fields?[0] ?? "";
        }

        #endregion
    }
}
