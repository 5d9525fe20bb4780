// Stand-in for the Word enumerations (Microsoft.Office.Interop.Word is not served here), with Word's values.
namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// These enumerations hold only the members listed here, a small part of each of Word's, which
    /// has many more (other units, colors and story types among them).
    /// </summary>
    public enum WdUnits { wdCharacter = 1, wdWord = 2, wdSentence = 3, wdParagraph = 4, wdLine = 5, wdStory = 6 }
    public enum WdMovementType { wdMove = 0, wdExtend = 1 }
    public enum WdCollapseDirection { wdCollapseEnd = 0, wdCollapseStart = 1 }
    public enum WdColor
    {
        wdColorAutomatic = -16777216, wdColorBlue = 16711680, wdColorWhite = 16777215, wdColorGray10 = 15132390, wdColorGray20 = 13421772,
        wdColorGray50 = 8421504, wdColorSeaGreen = 6723891
    }
    public enum WdFindWrap { wdFindStop = 0, wdFindContinue = 1 }
    public enum WdReplace { wdReplaceNone = 0, wdReplaceOne = 1, wdReplaceAll = 2 }
    public enum WdStoryType
    {
        wdMainTextStory = 1, wdCommentsStory = 4, wdTextFrameStory = 5, wdEvenPagesHeaderStory = 6, wdPrimaryHeaderStory = 7,
        wdEvenPagesFooterStory = 8, wdPrimaryFooterStory = 9, wdFirstPageHeaderStory = 10, wdFirstPageFooterStory = 11
    }
    public enum WdSeekView { wdSeekMainDocument = 0, wdSeekCurrentPageHeader = 9, wdSeekCurrentPageFooter = 10 }
    public enum WdViewType { wdNormalView = 1, wdOutlineView = 2, wdPrintView = 3 }
    public enum WdSpecialPane { wdPaneNone = 0 }
    public enum WdRevisionsMode { wdBalloonRevisions = 0 }
    public enum WdRevisionsView { wdRevisionsViewFinal = 0, wdRevisionsViewOriginal = 1 }
    public enum WdRevisionType { wdRevisionInsert = 1, wdRevisionDelete = 2 }
    public enum WdDeletedTextMark { wdDeletedTextMarkHidden = 0, wdDeletedTextMarkStrikeThrough = 1 }
    public enum WdLineStyle { wdLineStyleSingle = 1 }
    public enum WdParagraphAlignment { wdAlignParagraphLeft = 0 }
    public enum WdCellVerticalAlignment { wdCellAlignVerticalCenter = 1 }
    public enum WdTextureIndex { wdTextureNone = 0 }
    public enum WdNumberType { wdNumberNone = 0, wdNumberParagraph = 1, wdNumberAllNumbers = 3 }
    public enum WdFieldType { wdFieldEmpty = -1, wdFieldTOC = 13, wdFieldHyperlink = 88 }
    public enum WdXMLNodeType { wdXMLNodeElement = 1, wdXMLNodeAttribute = 2 }
    public enum WdSaveOptions { wdDoNotSaveChanges = 0, wdSaveChanges = -1, wdPromptToSaveChanges = -2 }
    public enum WdGoToItem { wdGoToBookmark = -1 }
}
