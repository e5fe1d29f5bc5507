// Stand-in for the Excel interop enumerations (Microsoft.Office.Interop.Excel) and Microsoft.Office.Core's
// MsoAppLanguageID: only the members the callers name, with Excel's values.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlHAlign { xlHAlignCenter = -4108, xlHAlignLeft = -4131, xlHAlignRight = -4152 }

    public enum XlVAlign { xlVAlignBottom = -4107, xlVAlignCenter = -4108, xlVAlignTop = -4160 }

    public enum XlLineStyle
    {
        xlContinuous = 1, xlDash = -4115, xlDashDot = 4, xlDashDotDot = 5, xlDot = -4118, xlDouble = -4119,
        xlSlantDashDot = 13, xlLineStyleNone = -4142
    }

    public enum XlBorderWeight { xlHairline = 1, xlThin = 2, xlMedium = -4138, xlThick = 4 }

    public enum XlBordersIndex
    {
        xlDiagonalDown = 5, xlDiagonalUp = 6, xlEdgeLeft = 7, xlEdgeTop = 8, xlEdgeBottom = 9, xlEdgeRight = 10,
        xlInsideVertical = 11, xlInsideHorizontal = 12
    }

    public enum XlPasteType
    {
        xlPasteAll = -4104, xlPasteAllExceptBorders = 7, xlPasteComments = -4144, xlPasteFormats = -4122,
        xlPasteFormulas = -4123, xlPasteValues = -4163
    }

    public enum XlPasteSpecialOperation
    {
        xlPasteSpecialOperationNone = -4142, xlPasteSpecialOperationAdd = 2, xlPasteSpecialOperationSubtract = 3,
        xlPasteSpecialOperationMultiply = 4, xlPasteSpecialOperationDivide = 5
    }

    public enum XlSaveAsAccessMode { xlNoChange = 1, xlShared = 2, xlExclusive = 3 }
}

namespace Microsoft.Office.Core
{
    public enum MsoAppLanguageID { msoLanguageIDInstall = 1, msoLanguageIDUI = 2, msoLanguageIDHelp = 3 }

    /// <summary>Languages of the Excel stand-in: it speaks English (United States) only.</summary>
    public class LanguageSettings
    {
        public int get_LanguageID(MsoAppLanguageID Id)
        {
            // Always 1033, whatever Id asks for; Excel returns the installed, user interface or
            // help language of the machine.
            return 1033;
        }
    }
}
