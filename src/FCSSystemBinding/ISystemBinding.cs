using System;
using System.Collections.Generic;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.FCSSystemBinding
{
    /// <summary>
    /// Provides access to SystemBinding interface.
    /// </summary>
    public interface ISystemBinding
    {
        #region DefinedOnEditorItem Methods

        /// <summary>
        /// Get all DefinedOnEditorItem object
        /// </summary>
        /// <returns>Dictionary of DefinedOnEditorItem</returns>
        Dictionary<Guid, DefinedOnEditorItem> GetAllEditorItem();

        /// <summary>
        /// Get the DefinedOnEditorItem object
        /// </summary>
        /// <returns>Return the object if exist, return null if not exist</returns>
        DefinedOnEditorItem GetEditorItem(Guid apmGuid);

        /// <summary>
        /// Add DefinedOnEditorItem object
        /// </summary>
        /// <param name="item">DefinedOnEditorItem that need to add into system bind</param>
        /// <returns>
        /// Return True if added successfully, 
        /// Return False if failed
        /// </returns>
        bool AddEditorItem(DefinedOnEditorItem item);

        /// <summary>
        /// Delete DefinedOnEditorItem object
        /// </summary>
        /// <param name="itemGuid">Guid of the DefinedOnEditorItem to delete</param>
        /// <returns>
        /// Return True if Guid exist, 
        /// Return False if Guid doesn't exist
        /// </returns>
        bool DeleteEditorItem(Guid itemGuid);

        /// <summary>
        /// Check if the DefinedOnEditorItem with specified Guid exist
        /// </summary>
        /// <param name="itemGuid">Guid of the DefinedOnEditorItem</param>
        /// <returns>
        /// Return True if the DefinedOnEditorItem exist, 
        /// Return False if not exist
        /// </returns>
        bool IsEditorItemExist(Guid itemGuid);

        /// <summary>
        /// Check if the DefinedOnEditorItem with specified apmGuid exist
        /// </summary>
        /// <param name="apmGuid">apmGuid of the module</param>
        /// <returns>
        /// Return True if the DefinedOnEditorItem exist, 
        /// Return False if not exist
        /// </returns>
        bool IsAssignedApmGuidExist(Guid apmGuid);

        /// <summary>
        /// Check if the emsan module guid exist
        /// </summary>
        /// <param name="groupGuid">groupGuid of the module</param>
        /// <returns>
        /// Return True if exist, false if not exist
        /// </returns>
        bool IsAssignedGroupGuidExist(Guid groupGuid);

        /// <summary>
        /// Check if the drawing number existed
        /// </summary>
        /// <param name="drawingNo">drawing number</param>
        /// <returns> return true if existed, return false if not existed</returns>
        bool IsDrawingNoExist(int drawingNo);

        /// <summary>
        /// Check if the drawing number assigned is empty
        /// </summary>
        /// <param name="drawingNo">drawing number</param>
        /// <returns> return true if empty, return false if not empty</returns>
        bool IsDrawingNoEmpty(int drawingNo);

        /// <summary>
        /// Check if the Group item exit
        /// </summary>
        /// <param name="drawingNo">drawing number</param>
        /// <returns>true is exit, false isnt exit</returns>
        bool IsGroupExist(int drawingNo);

        /// <summary>
        /// Get assigned drawing sheet number by itemGuid
        /// </summary>
        /// <param name="itemGuid">the guid of the item</param>
        /// <returns>assigned drawing number</returns>
        int GetAssignedDrawingNumber(Guid itemGuid);

        /// <summary>
        /// Delete the assigned apmGuid with unshared,unloaded apm
        /// </summary>
        /// <param name="guid">the guid of the apm that needs delete</param>
        /// <returns>is the operation successful</returns>
        bool DeleteAssignedApmGuid(Guid guid);

        /// <summary>
        /// Get assigned apmGuid list by drawing number
        /// </summary>
        /// <param name="drawingNumber">the drawing number</param>
        /// <returns>assigned apmGuid list</returns>
        List<string> GetAssignedApmGuidList(int drawingNumber);

        /// <summary>
        /// Delete the assigned drawing sheet number and the relevant guid
        /// </summary>
        /// <param name="drawingNumber">the drawing number that needs delete</param>
        /// <returns>Is the operation successful</returns>
        bool DeleteAssignedDrawingNumber(int drawingNumber);

        /// <summary>
        /// Add assigned apmGuid
        /// </summary>
        /// <param name="drawingNumber">the drawing number</param>
        /// <param name="guid">the apmGuid that needs to add</param>
        /// <param name="isAutoAssign">if auto assign the sheet size by the binding module</param>
        /// <returns>Is the operation successful</returns>
        bool AddAssignedGuid(int drawingNumber, Guid guid, bool isAutoAssign);

        /// <summary>
        /// Add assigned drawing sheet
        /// </summary>
        /// <param name="drawingNumber">the drawing number</param>
        /// <param name="drawingSizeX">drawing sheet x size</param>
        /// <param name="drawingSizeY">drawing sheet y size</param>
        void AddAssignedDrawingSheet(int drawingNumber, int drawingSizeX, int drawingSizeY);

        /// <summary>
        /// Set assigned drawing sheet
        /// </summary>
        /// <param name="drawingNumber">the drawing number</param>
        /// <param name="drawingSizeX">drawing sheet x size</param>
        /// <param name="drawingSizeY">drawing sheet y size</param>
        bool SetAssignedDrawingSize(int drawingNumber, int drawingSizeX, int drawingSizeY);

        /// <summary>
        /// get assigned drawing size by guid
        /// </summary>
        /// <param name="drawingSizeX">drawing sheet x size</param>
        /// <param name="drawingSizeY">drawing sheet y size</param>
        bool GetAssignedDrawingModuleSize(Guid guid, out int drawingSizeX, out int drawingSizeY);
        #endregion
    }
}
