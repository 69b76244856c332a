using System.Collections.Generic;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.FCSDrawingSheetProperty
{
    /// <summary>
    /// Provides access to DrawingSheetProperty interface.
    /// </summary>
    public interface IDrawingSheetProperty
    {
        /// <summary>
        /// Get all drawing sheet item
        /// </summary>
        /// <returns>Dictionary of DrawingSheetItem</returns>
        Dictionary<int, DrawingSheetItem> GetAllDrawingSheetItem();

        /// <summary>
        /// Get drawing sheet item
        /// </summary>
        /// <param name="drawingNumber">The drawing number item</param>
        /// <returns>Return DrawingSheetItem if the item with specified drawing number existed,return null if not existed</returns>
        DrawingSheetItem GetDrawingSheetItem(int drawingNumber);

        /// <summary>
        /// Add drawing sheet that already contain DrawingSheetItem object
        /// </summary>
        /// <param name="item">DrawingSheetItem that need to add</param>
        /// <returns>Return True if added successfully,return false if failed</returns>
        bool AddDrawingSheetItem(DrawingSheetItem item);

        /// <summary>
        /// Add drawing sheet item
        /// </summary>
        /// <param name="drawingNumber">Drawing sheet number</param>
        /// <param name="drawingName">Drawing sheet name</param>
        /// <param name="drawingComment">Drawing sheet comment</param>
        /// <param name="drawingSizeX">Drawing sheet X size,unit mm,only 1024 or 1681 available</param>
        /// <param name="drawingSizeY">Drawing sheet Y size,unit mm,only 686 or 1066 available</param>
        /// <param name="isSetCommentByName">sheet comment for FCS is updated automatically by sheet name.</param>
        /// <returns>Return True if added successfully,return false if failed</returns>
        bool AddDrawingSheetItem(int drawingNumber, string drawingName, string drawingComment,
            int drawingSizeX = 1024, int drawingSizeY = 686, bool isSetCommentByName = false);

        /// <summary>
        /// Delete drawing sheet item
        /// </summary>
        /// <param name="drawingNumber">Drawing sheet number that to delete</param>
        void DeleteDrawingSheetItem(int drawingNumber);

        /// <summary>
        /// Check if the item in drawing sheet property existed
        /// </summary>
        /// <param name="drawingNumber">Drawing sheet number</param>
        /// <returns>
        ///        Return True if existed
        ///        Return False if not existed
        /// </returns>
        bool IsExist(int drawingNumber);

        /// <summary>
        /// set the latest item to the list
        /// </summary>
        /// <param name="latestItem">the object that given to Item object</param>
        void UpdateDrawingSheetItem(DrawingSheetItem latestItem);

        /// <summary>
        /// set drawing sheet name in DrawingSheetProperty
        /// </summary>
        /// <param name="drawingNumber">drawing sheet number</param>
        /// <param name="sheetName">drawing sheet name</param>
        /// <returns>true if success</returns>
        bool SetDrawingSheetName(int drawingNumber, string sheetName);

        /// <summary>
        /// set drawing sheet comment in DrawingSheetProperty
        /// </summary>
        /// <param name="drawingNumber">drawing sheet number</param>
        /// <param name="sheetComment">drawing sheet comment</param>
        /// <returns>true if success</returns>
        bool SetDrawingSheetComment(int drawingNumber, string sheetComment);

        /// <summary>
        /// set drawing sheet size in DrawingSheetProperty
        /// </summary>
        /// <param name="drawingNumber">drawing sheet number</param>
        /// <param name="drawingSizeX">morphology scale X</param>
        /// <param name="drawingSizeY">morphology scale Y</param>
        /// <returns>true if success</returns>
        bool SetDrawingSheetSize(int drawingNumber, int drawingSizeX, int drawingSizeY);

        /// <summary>
        /// Set all properties for specified drawing sheet.
        /// </summary>
        /// <param name="drawingNumber">Drawing sheet number</param>
        /// <param name="drawingName">Drawing sheet name</param>
        /// <param name="drawingComment">Drawing sheet comment</param>
        /// <param name="drawingSizeX">Drawing sheet X size</param>
        /// <param name="drawingSizeY">Drawing sheet Y size</param>
        /// <param name="isSetCommentByName">sheet comment for FCS is updated automatically by sheet name.</param>
        /// <returns>Operation if success</returns>
        bool SetDrawingSheet(int drawingNumber, string drawingName, string drawingComment, int drawingSizeX, int drawingSizeY, bool isSetCommentByName);

        /// <summary>
        /// set drawing sheet sheet comment flag in DrawingSheetProperty
        /// </summary>
        /// <param name="drawingNumber">drawing sheet number</param>
        /// <param name="isSetCommentByName">true:Set the sheet comment by name at the FCS time.</param>
        /// <returns>true if success</returns>
        bool SetIsSetCommentByName(int drawingNumber, bool isSetCommentByName);
    }
}
