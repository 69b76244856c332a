/*
 * Holds the XML-serialized binding between editor-defined items, identified by GUID strings, and
 * numbered drawings. DefinedOnEditorItem records one item's ID, flags and two drawing numbers.
 * SystemBinding wraps two collections: the editor item list under DefinedOnEditor, and the
 * per-drawing entries under AssignedInDrawing. Each per-drawing entry carries a drawing number, a
 * size, a group ID and a list of APM GUID strings. Every SystemBinding method is a linear scan
 * that finds, adds, replaces or removes entries, comparing GUIDs as strings without regard to
 * case. SystemBindingAccessor loads and saves a whole SystemBinding through an XmlSerializer
 * wrapper.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Welbetor.IA.daltaRix.ChronusENG.DataModel;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Common;
using System.Xml.Serialization;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.FCSSystemBinding
{
    /// <summary>
    ///  defined in editor Item Class.
    /// </summary>
    public class DefinedOnEditorItem : ICloneable
    {
        //APM GUID
        private string id;

        //ID is FolderID Flag
        private bool isFolderID;

        //Assigned or not
        private bool assigned;

        ////Selected or not
        private bool selected;

        //Auto Assigned or not
        private bool autoAssign;

        /// <summary>
        /// Starts at 0 and is only stored, serialized and cloned in this type.
        /// </summary>
        private int drawingNoFrom;

        private int drawingNoTo;

       
        /// <summary>
        /// Gets or sets ID property.
        /// </summary>
        [XmlAttribute(AttributeName = "ID", DataType = "string")]
        public string ID
        {
            // The getter upper-cases again on read, so an ID written straight into the field, as
            // Clone does, still comes out in upper case.
            get
            {
                return this.id.ToUpper();
            }

            set
            {
                this.id = value;
                // The ID is normalized on set, so the value kept, and the ID attribute written on
                // save, are in upper case.
                this.id = this.id.ToUpper();
            }
        }

        /// <summary>
        /// Gets or sets IsFolderID property.
        /// </summary>
        [XmlAttribute(AttributeName = "IsFolderID", DataType = "boolean")]
        public bool IsFolderID
        {
            get
            {
                return this.isFolderID;
            }

            set
            {
                this.isFolderID = value;
            }
        }

        /// <summary>
        /// Gets or sets Selected property.
        /// </summary>

        [Obsolete("This property will be deleted")]
        [XmlAttribute(AttributeName = "Selected", DataType = "boolean")]
        public bool Selected
        {
            get
            {
                return this.selected;
            }

            set
            {
                this.selected = value;
            }
        }

        /// <summary>
        /// Gets or sets Assigned property.
        /// </summary>
        [XmlAttribute(AttributeName = "Assigned", DataType = "boolean")]
        public bool Assigned
        {
            get
            {
                return this.assigned;
            }

            set
            {
                this.assigned = value;
            }
        }

        /// <summary>
        /// Gets or sets AutoAssign property.
        /// </summary>
        [Obsolete("This property will be deleted")]
        [XmlAttribute(AttributeName = "AutoAssign", DataType = "boolean")]
        public bool AutoAssign
        {
            get
            {
                return this.autoAssign;
            }

            set
            {
                this.autoAssign = value;
            }
        }


        /// <summary>
        /// Gets or sets drawingNoFrom.
        /// </summary>
        [XmlAttribute(AttributeName = "DrawingNoFrom", DataType = "int")]
        public int DrawingNoFrom
        {
            get
            {
                return this.drawingNoFrom;
            }
            set
            {
                this.drawingNoFrom = value;
            }
        }

        /// <summary>
        /// Gets or sets drawingNoTo.
        /// </summary>
        [XmlAttribute(AttributeName = "DrawingNoTo", DataType = "int")]
        public int DrawingNoTo
        {
            get
            {
                return this.drawingNoTo;
            }
            set
            {
                this.drawingNoTo = value;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DefinedOnEditorItem()
        {
            // ID starts as an empty string rather than null, so the ID getter can call ToUpper
            // before any value has been set.
            this.id = string.Empty;
            this.isFolderID = false;
            this.selected = false;
            this.assigned = false;
            this.autoAssign = false;
            this.drawingNoFrom = 0;
            this.drawingNoTo = 0;
        }

        /// <summary>
        /// Clone defined on editor Item.
        /// </summary>
        /// <returns>defined on editor Item.</returns>
        public object Clone()
        {
            // Copies the backing fields directly and bypasses the ID setter. Every member is a
            // value type or a string, so the clone shares nothing mutable with the source.
            return new DefinedOnEditorItem()
            {
                id = this.id,
                isFolderID = this.isFolderID,
                selected = this.selected,
                assigned = this.assigned,
                autoAssign = this.autoAssign,
                drawingNoFrom = this.drawingNoFrom,
                drawingNoTo = this.drawingNoTo
            };
        }
    }

    /// <summary>
    ///  defined in editor List Class.
    /// </summary>
    [XmlRoot(ElementName = "SystemBinding")]
    public class SystemBinding : ISystemBinding
    {
        /// <summary>
        /// Both parts are created in the constructor, so a new SystemBinding can be queried and
        /// filled before anything is loaded.
        /// </summary>
        private DefinedOnEditor definedOnEditor;
        private AssignedInDrawing assignedInDrawing;

        #region Property

        /// <summary>
        /// Gets or sets SystemBindingAPM property.
        /// </summary>
        [XmlElement(ElementName = "DefinedOnEditor")]
        public DefinedOnEditor SystemBindingAPM
        {
            get
            {
                return this.definedOnEditor;
            }

            set
            {
                this.definedOnEditor = value;
            }
        }

        /// <summary>
        /// Gets or sets AssignedInDrawing property.
        /// </summary>
        [XmlElement(ElementName = "AssignedInDrawing")]
        public AssignedInDrawing AssignedInDrawing
        {
            get
            {
                return this.assignedInDrawing;
            }

            set
            {
                this.assignedInDrawing = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Constructor
        /// </summary>
        public SystemBinding()
        {
            this.definedOnEditor = new DefinedOnEditor();
            this.assignedInDrawing = new AssignedInDrawing();
        }

        /// <summary>
        /// get all editor item.
        /// </summary>
        /// <returns>all editor item.</returns>
        public Dictionary<Guid, DefinedOnEditorItem> GetAllEditorItem()
        {
            Dictionary<Guid, DefinedOnEditorItem> returnApms = new Dictionary<Guid, DefinedOnEditorItem>();

            foreach (var item in this.definedOnEditor.DefinedOnEditorItemList)
            {
                // new Guid throws FormatException for an ID that is not in a GUID format.
                // Dictionary.Add throws if two items parse to the same GUID.
                Guid apmKey = new Guid(item.ID);
                returnApms.Add(apmKey, item);
            }

            return returnApms;
        }

        /// <summary>
        /// Get editor item.
        /// </summary>
        /// <param name="apmGuid">argument apmGuid.</param>
        /// <returns>editor item.</returns>
        public DefinedOnEditorItem GetEditorItem(Guid apmGuid)
        {
            DefinedOnEditorItem item = null;
            foreach (var i in this.definedOnEditor.DefinedOnEditorItemList)
            {
                // Guid.ToString produces lower-case hex while IDs are kept in upper case, so the
                // comparison must ignore case. When nothing matches, the method returns null.
                if (apmGuid.ToString().Equals(i.ID, StringComparison.InvariantCultureIgnoreCase))
                {
                    item = i;
                    break;
                }
            }

            return item;
        }

        /// <summary>
        ///  Add editor Item.
        /// </summary>
        /// <param name="item">editor Item.</param>
        /// <returns>true：success。</returns>
        public bool AddEditorItem(DefinedOnEditorItem item)
        {
            bool b = false;

            // A null item returns false and changes nothing. Otherwise any existing item with the
            // same ID is replaced, so each ID appears at most once after this call.
            if (item != null)
            {
                foreach (DefinedOnEditorItem i in this.definedOnEditor.DefinedOnEditorItemList)
                {
                    if (item.ID.Equals(i.ID, StringComparison.OrdinalIgnoreCase))
                    {
                        this.definedOnEditor.DefinedOnEditorItemList.Remove(i);
                        // The loop exits right after Remove because advancing a foreach over a
                        // list it has just changed throws. The same pattern appears in every
                        // removal below.
                        break;
                    }
                }
                this.definedOnEditor.DefinedOnEditorItemList.Add(item);
                b = true;
            }

            return b;
        }

        /// <summary>
        /// Delete editor Item.
        /// </summary>
        /// <param name="item">editor Item.</param>
        /// <returns>true：success。</returns>
        public bool DeleteItem(DefinedOnEditorItem item)
        {
            bool b = false;
            // Matching is by ID alone, so a different instance with the same ID is removed. The
            // method returns false for a null item or when no ID matches.
            if (item != null)
            {
                foreach (DefinedOnEditorItem i in this.definedOnEditor.DefinedOnEditorItemList)
                {
                    if (item.ID.Equals(i.ID, StringComparison.OrdinalIgnoreCase))
                    {
                        this.definedOnEditor.DefinedOnEditorItemList.Remove(i);
                        b = true;
                        break;
                    }
                }
            }

            return b;
        }

        /// <summary>
        /// Delete editor Item.
        /// </summary>
        /// <param name="itemGuid">itemGuid.</param>
        /// <returns>true：success。</returns>
        public bool DeleteEditorItem(Guid itemGuid)
        {
            bool b = false;
            foreach (DefinedOnEditorItem item in this.definedOnEditor.DefinedOnEditorItemList)
            {
                // Same case-insensitive GUID match as GetEditorItem. Only the first matching item
                // is removed.
                if (itemGuid.ToString().Equals(item.ID, StringComparison.InvariantCultureIgnoreCase))
                {
                    this.definedOnEditor.DefinedOnEditorItemList.Remove(item);
                    b = true;
                    break;
                }
            }

            return b;
        }

        /// <summary>
        /// Judge editor Item exist or not.
        /// </summary>
        /// <param name="itemGuid">itemGuid.</param>
        /// <returns>result:true：exist。</returns>
        public bool IsEditorItemExist(Guid itemGuid)
        {
            bool result = false;
            foreach (DefinedOnEditorItem i in this.definedOnEditor.DefinedOnEditorItemList)
            {
                // Returns true on the first case-insensitive ID match, and false for an empty
                // list.
                if (itemGuid.ToString().Equals(i.ID, StringComparison.InvariantCultureIgnoreCase))
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Judge APM guid exist or not.
        /// </summary>
        /// <param name="apmGuid">apmGuid.</param>
        /// <returns>result:true：exist。</returns>
        public bool IsAssignedApmGuidExist(Guid apmGuid)
        {
            var result = false;
            // Every drawing entry is scanned. The inner break ends only the APM list loop, so the
            // outer loop keeps going, but once result is true it stays true.
            foreach (var d in this.assignedInDrawing.AssignedInDrawingItems)
            {
                foreach (var a in d.ApmGuidList)
                {
                    if (a.StrGuid.Equals(apmGuid.ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        result = true;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Judge group guid exist or not.
        /// </summary>
        /// <param name="groupGuid">groupGuid.</param>
        /// <returns>result:true：exist。</returns>
        public bool IsAssignedGroupGuidExist(Guid groupGuid)
        {
            var result = false;
            foreach (var d in this.assignedInDrawing.AssignedInDrawingItems)
            {
                // Only group IDs are compared here; the APM GUID lists are not consulted.
                if (d.GroupID.Equals(groupGuid.ToString(), StringComparison.InvariantCultureIgnoreCase))
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Judge drawing no exist or not.
        /// </summary>
        /// <param name="drawingNo">drawingNo.</param>
        /// <returns>result:true：exist。</returns>
        public bool IsGroupExist(int drawingNo)
        {
            var result = false;
            foreach (var d in this.assignedInDrawing.AssignedInDrawingItems)
            {
                // Only the first entry with this drawing number decides the result. An empty or
                // null GroupID gives false, and so does a drawing number with no entry.
                if (d.DrawingNumber == drawingNo)
                {
                    if (string.IsNullOrEmpty(d.GroupID))
                    {
                    }
                    else
                    {
                        result = true;
                    }

                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Judge drawing no exist or not.
        /// </summary>
        /// <param name="drawingNo">drawingNo.</param>
        /// <returns>result:true：exist。</returns>
        public bool IsDrawingNoExist(int drawingNo)
        {
            var result = false;
            foreach (var d in this.assignedInDrawing.AssignedInDrawingItems)
            {
                // True when any entry has this drawing number, whatever its GUID list or group ID
                // holds.
                if (d.DrawingNumber == drawingNo)
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Judge drawing no empty or not.
        /// </summary>
        /// <param name="drawingNo">drawingNo.</param>
        /// <returns>result:true：empty。</returns>
        public bool IsDrawingNoEmpty(int drawingNo)
        {
            var result = false;
            foreach (var d in this.assignedInDrawing.AssignedInDrawingItems)
            {
                if (d.DrawingNumber == drawingNo)
                {
                    // True only when an entry for the drawing exists and its APM list is empty. A
                    // drawing number with no entry gives false, not true.
                    if (d.ApmGuidList.Count == 0)
                    {
                        result = true;
                    }

                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Get assigned guid.
        /// </summary>
        /// <param name="drawingNumber">drawingNumber.</param>
        /// <returns>assigned guid.</returns>
        public List<string> GetAssignedGuids(int drawingNumber)
        {
            var apmGuids = new List<string>();
            foreach (AssignedInDrawingItem d in this.assignedInDrawing.AssignedInDrawingItems)
            {
                // Stops at the first entry for the drawing, unlike GetAssignedApmGuidList, which
                // gathers GUIDs from every entry with that number.
                if (d.DrawingNumber == drawingNumber)
                {
                    foreach (APMGuid a in d.ApmGuidList)
                    {
                        apmGuids.Add(a.StrGuid);
                    }

                    break;
                }
            }

            return apmGuids;
        }

        /// <summary>
        /// Delete assigned drawing number.
        /// </summary>
        /// <param name="drawingNumber">drawingNumber.</param>
        /// <returns>result.</returns>
        public bool DeleteAssignedDrawingNumber(int drawingNumber)
        {
            bool b = false;
            foreach (AssignedInDrawingItem d in this.assignedInDrawing.AssignedInDrawingItems)
            {
                if (d.DrawingNumber == drawingNumber)
                {
                    // Removes the whole drawing entry, including its group ID and all of its APM
                    // GUIDs.
                    this.assignedInDrawing.AssignedInDrawingItems.Remove(d);
                    b = true;
                    break;
                }
            }

            return b;
        }

        /// <summary>
        /// Delete assigned apm guid.
        /// </summary>
        /// <param name="guid">guid.</param>
        /// <returns>result.</returns>
        public bool DeleteAssignedApmGuid(Guid guid)
        {
            bool b = false;
            foreach (AssignedInDrawingItem d in this.assignedInDrawing.AssignedInDrawingItems)
            {
                foreach (APMGuid a in d.ApmGuidList)
                {
                    // Removes only the first occurrence found. Both loops are then left at once,
                    // so neither keeps enumerating a list that has just changed.
                    if (a.StrGuid.Equals(guid.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        d.ApmGuidList.Remove(a);
                        b = true;
                        break;
                    }
                }

                if (b)
                {
                    break;
                }
            }

            return b;
        }

        /// <summary>
        /// Add assigned guid.
        /// </summary>
        /// <param name="drawingNumber">drawingNumber.</param>
        /// <param name="guid">guid.</param>
        /// <param name="isAutoAssign">Auto assign or not.</param>
        /// <returns>result.</returns>
        public bool AddAssignedGuid(int drawingNumber, Guid guid, bool isAutoAssign)
        {
            // Example: adding G to drawing 5 when an entry for 5 exists appends G to that entry
            // unless G is already there. If no entry for 5 exists, a new entry holding only G is
            // appended. Every path ends with b set to true.
            bool b = false;
            bool isFind = false;
            foreach (AssignedInDrawingItem d in this.assignedInDrawing.AssignedInDrawingItems)
            {
                if (d.DrawingNumber.Equals(drawingNumber))
                {
                    isFind = true;
                    bool isGuidExist = false;
                    foreach (APMGuid a in d.ApmGuidList)
                    {
                        if (a.StrGuid.Equals(guid.ToString(), StringComparison.InvariantCultureIgnoreCase))
                        {
                            // A GUID that is already present counts as success, and its existing
                            // AutoAssign flag is left unchanged.
                            isGuidExist = true;
                            b = true;
                            break;
                        }
                    }

                    if (isGuidExist)
                    {
                        break;
                    }

                    APMGuid apmItem = new APMGuid();
                    // The GUID is stored in the lower-case form that Guid.ToString produces;
                    // readers compare it ignoring case.
                    apmItem.StrGuid = guid.ToString();
                    apmItem.AutoAssign = isAutoAssign;
                    d.ApmGuidList.Add(apmItem);
                    b = true;

                    break;
                }

            }

            // There is no entry for this drawing yet, so one is created. Its size and GroupID are
            // not set here.
            if (!isFind)
            {
                AssignedInDrawingItem assignItem = new AssignedInDrawingItem();
                assignItem.DrawingNumber = drawingNumber;

                APMGuid apmItem = new APMGuid();
                apmItem.StrGuid = guid.ToString();
                apmItem.AutoAssign = isAutoAssign;
                assignItem.ApmGuidList.Add(apmItem);

                this.assignedInDrawing.AssignedInDrawingItems.Add(assignItem);
                b = true;
            }

            return b;
        }

        /// <summary>
        /// Get assigned APM determine function block guid list.
        /// </summary>
        /// <param name="drawingNumber">drawingNumber.</param>
        /// <returns>result.</returns>
        public List<string> GetAssignedApmGuidList(int drawingNumber)
        {
            List<string> apmGuidList = new List<string>();
            foreach (AssignedInDrawingItem a in this.assignedInDrawing.AssignedInDrawingItems)
            {
                // There is no break here, so GUIDs from every entry with this drawing number are
                // collected, in list order.
                if (a.DrawingNumber == drawingNumber)
                {
                    foreach (APMGuid guid in a.ApmGuidList)
                    {
                        apmGuidList.Add(guid.StrGuid);
                    }
                }
            }

            return apmGuidList;
        }

        /// <summary>
        /// Get assigned DrawingNumber.
        /// </summary>
        /// <param name="itemGuid">itemGuid.</param>
        /// <returns>result.</returns>
        public int GetAssignedDrawingNumber(Guid itemGuid)
        {
            // Returns 0 when no entry's group ID or APM GUID matches.
            int drawingNumber = 0;
            foreach (AssignedInDrawingItem a in this.assignedInDrawing.AssignedInDrawingItems)
            {
                // Within each entry the group ID is tested before the APM list. The first entry
                // that matches either way supplies the number.
                if (a.GroupID.Equals(itemGuid.ToString(), StringComparison.InvariantCultureIgnoreCase))
                {
                    drawingNumber = a.DrawingNumber;
                    break;
                }

                bool isFind = false;
                foreach (APMGuid guid in a.ApmGuidList)
                {
                    // Ordinal and invariant ignore-case comparisons give the same result on GUID
                    // strings, which contain only hex digits and dashes.
                    if (guid.StrGuid.Equals(itemGuid.ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        drawingNumber = a.DrawingNumber;
                        isFind = true;
                        break;
                    }
                }

                if (isFind)
                {
                    break;
                }
            }

            return drawingNumber;
        }

        /// <summary>
        /// Add assigned drawing sheet.
        /// </summary>
        /// <param name="drawingNumber">drawing number.</param>
        /// <param name="drawingSizeX">Drawing SizeX.</param>
        /// <param name="drawingSizeY">drawing SizeY.</param>
        public void AddAssignedDrawingSheet(int drawingNumber, int drawingSizeX, int drawingSizeY)
        {
            bool d = false;
            // Updates the size of the first entry for the drawing, or appends a new entry with the
            // given number and size when none exists. Unlike SetAssignedDrawingSize, it never
            // reports failure.
            for (int i = 0; i < this.assignedInDrawing.AssignedInDrawingItems.Count; i++)
            {
                AssignedInDrawingItem drawingItem = this.assignedInDrawing.AssignedInDrawingItems[i];
                if (drawingItem.DrawingNumber == drawingNumber)
                {
                    this.assignedInDrawing.AssignedInDrawingItems[i].DrawingSizeX = drawingSizeX;
                    this.assignedInDrawing.AssignedInDrawingItems[i].DrawingSizeY = drawingSizeY;
                    d = true;
                    break;
                }
            }

            if (!d)
            {
                AssignedInDrawingItem assignedInDrawingItem = new AssignedInDrawingItem(drawingNumber, drawingSizeX, drawingSizeY);
                this.assignedInDrawing.AssignedInDrawingItems.Add(assignedInDrawingItem);
            }
        }

        /// <summary>
        /// Set assigned drawing size.
        /// </summary>
        /// <param name="drawingNumber">drawing number.</param>
        /// <param name="drawingSizeX">Drawing SizeX.</param>
        /// <param name="drawingSizeY">drawing SizeY.</param>
        /// <returns>result.</returns>
        public bool SetAssignedDrawingSize(int drawingNumber, int drawingSizeX, int drawingSizeY)
        {
            bool result = false;
            // Returns false and adds nothing when no entry has this drawing number.
            for (int i = 0; i < this.assignedInDrawing.AssignedInDrawingItems.Count; i++)
            {
                AssignedInDrawingItem drawingItem = this.assignedInDrawing.AssignedInDrawingItems[i];
                if (drawingItem.DrawingNumber == drawingNumber)
                {
                    this.assignedInDrawing.AssignedInDrawingItems[i].DrawingSizeX = drawingSizeX;
                    this.assignedInDrawing.AssignedInDrawingItems[i].DrawingSizeY = drawingSizeY;
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Set assigned group ID.
        /// </summary>
        /// <param name="drawingNumber">drawing number.</param>
        /// <param name="groupID">group ID.</param>
        /// <returns>result.</returns>
        public bool SetAssignedGroupID(int drawingNumber, string groupID)
        {
            bool result = false;
            for (int i = 0; i < this.assignedInDrawing.AssignedInDrawingItems.Count; i++)
            {
                AssignedInDrawingItem drawingItem = this.assignedInDrawing.AssignedInDrawingItems[i];
                if (drawingItem.DrawingNumber == drawingNumber)
                {
                    // The group ID is stored exactly as given, with no case normalization. Lookups
                    // compare it ignoring case.
                    this.assignedInDrawing.AssignedInDrawingItems[i].GroupID = groupID;
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Get assigned drawing sheet size.
        /// </summary>
        /// <param name="guid">drawing number.</param>
        /// <param name="drawingSizeX">Drawing SizeX.</param>
        /// <param name="drawingSizeY">drawing SizeY.</param>
        /// <returns>result.</returns>
        public bool GetAssignedDrawingModuleSize(Guid guid, out int drawingSizeX, out int drawingSizeY)
        {
            // Both sizes are 0 when nothing matches, so the return value, not the sizes, tells
            // whether a match was found.
            drawingSizeX = 0;
            drawingSizeY = 0;
            bool result = false;
            foreach (AssignedInDrawingItem drawingItem in this.assignedInDrawing.AssignedInDrawingItems)
            {
                // Each entry's group ID is tried before its APM list, in the same order as
                // GetAssignedDrawingNumber.
                if (drawingItem.GroupID.Equals(guid.ToString(), StringComparison.InvariantCultureIgnoreCase))
                {
                    drawingSizeX = drawingItem.DrawingSizeX;
                    drawingSizeY = drawingItem.DrawingSizeY;
                    result = true;
                    break;
                }

                foreach (APMGuid a in drawingItem.ApmGuidList)
                {
                    if (a.StrGuid.Equals(guid.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        drawingSizeX = drawingItem.DrawingSizeX;
                        drawingSizeY = drawingItem.DrawingSizeY;
                        result = true;
                        break;
                    }
                }

                // Leaves the outer loop once the inner loop has found the GUID, so the first
                // matching entry's size is kept.
                if (result)
                {
                    break;
                }
            }

            return result;
        }
        #endregion

    }

    /// <summary>
    /// date access module(name:Vnet/IP).
    /// </summary>
    public class SystemBindingAccessor : ISystemBindingAccessor
    {
        /// <summary>
        /// One serializer instance is created with the accessor and shared by all of its reads and
        /// saves.
        /// </summary>
        private XmlSerializer<SystemBinding> xmlSerializer = new XmlSerializer<SystemBinding>();

        /// <summary>
        /// Read system binding file.
        /// </summary>
        /// <param name="systemBindingFilePath">argument path.</param>
        /// <returns>system binding.</returns>
        public SystemBinding Read(string systemBindingFilePath)
        {
            // Returns the deserialized object as loaded; nothing is filled in or initialized after
            // reading.
            return this.xmlSerializer.Load(systemBindingFilePath);
        }

        /// <summary>
        /// Read system binding file.
        /// </summary>
        /// <param name="systemBindingFileStream">argument system binding file stream.</param>
        /// <returns>system binding.</returns>
        public SystemBinding Read(FileStream systemBindingFileStream)
        {
            return this.xmlSerializer.Load(systemBindingFileStream);
        }

        /// <summary>
        /// Read system binding file.
        /// </summary>
        /// <param name="systemBindingStream">argument system binding file stream.</param>
        /// <returns>system binding.</returns>
        public SystemBinding Read(Stream systemBindingStream)
        {
            return this.xmlSerializer.Load(systemBindingStream);
        }

        /// <summary>
        /// Save system binding file.
        /// </summary>
        /// <param name="systemBindingFilePath">system binding file path.</param>
        /// <param name="systemBinding">system binding.</param>
        public void Save(string systemBindingFilePath, SystemBinding systemBinding)
        {
            // The wrapper takes the object first and the path second, the reverse of this method's
            // parameter order.
            this.xmlSerializer.Save(systemBinding, systemBindingFilePath);
        }
    }
}
