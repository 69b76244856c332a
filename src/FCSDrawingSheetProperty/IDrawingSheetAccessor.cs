using System.IO;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.FCSDrawingSheetProperty
{
    /// <summary>
    /// Provides access to DrawingSheetProperty information.
    /// </summary>
    public interface IDrawingSheetAccessor
    {
        /// <summary>
        /// Load DrawingSheetProperty information from the path given
        /// </summary>
        /// <param name="drawingSheetFilePath">Drawing Sheet Property File Path</param>
        /// <returns>DrawingSheetProperty instance</returns>
        DrawingSheetProperty Read(string drawingSheetFilePath);

        /// <summary>
        /// Load DrawingSheetProperty information from file stream
        /// </summary>
        /// <param name="drawingSheetFileStream">Drawing Sheet Property file stream</param>
        /// <returns>DrawingSheetProperty instance</returns>
        DrawingSheetProperty Read(FileStream drawingSheetFileStream);

        /// <summary>
        /// Load DrawingSheetProperty information from memory stream
        /// </summary>
        /// <param name="drawingSheetStream">Drawing Sheet Property memory stream</param>
        /// <returns>DrawingSheetProperty instance</returns>
        DrawingSheetProperty Read(Stream drawingSheetStream);

        /// <summary>
        /// Save DrawingSheetProperty information to the path given
        /// </summary>
        /// <param name="drawingSheetFilePath">Drawing Sheet Property File Path</param>
        /// <param name="drawingSheet">Drawing Sheet Property instance</param>
        void Save(string drawingSheetFilePath, DrawingSheetProperty drawingSheet);
    }
}
