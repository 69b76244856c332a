using System;
using System.Collections.Generic;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Common;
using System.IO;
using System.Xml.Serialization;


namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.FCSDrawingSheetProperty
{
    /// <summary>
    /// date access class(name:Vnet/IP).
    /// </summary>
    public class DrawingSheetAccessor : IDrawingSheetAccessor
    {
        XmlSerializer<DrawingSheetProperty> xmlSerializer;

        /// <summary>
        ///  read drawing sheet.
        /// </summary>
        /// <param name="drawingSheetFilePath">path：drawingSheet.xml path name。</param>
        /// <returns>drawing sheet setting.</returns>
        public DrawingSheetProperty Read(string drawingSheetFilePath)
        {
            //read file.
            DrawingSheetProperty drawingSheetProperty = this.xmlSerializer.Load(drawingSheetFilePath);

            // After loading, every sheet number from 1 to 500 exists; sheets missing from the file
            // are filled in with default values.
            drawingSheetProperty.Initialize();

            return drawingSheetProperty;
        }


        /// <summary>
        /// Read drawing sheet.
        /// </summary>
        /// <param name="drawingSheetFileStream">argument drawing sheet file stream.</param>
        /// <returns>drawing sheet.</returns>
        public DrawingSheetProperty Read(FileStream drawingSheetFileStream)
        {
            //read file.
            DrawingSheetProperty drawingSheetProperty = this.xmlSerializer.Load(drawingSheetFileStream);

            drawingSheetProperty.Initialize();

            return drawingSheetProperty;
        }

        /// <summary>
        /// Read drawing sheet file.
        /// </summary>
        /// <param name="drawingSheetStream">drawing sheet stream.</param>
        /// <returns>drawing sheet.</returns>
        public DrawingSheetProperty Read(Stream drawingSheetStream)
        {
            DrawingSheetProperty drawingSheetProperty = this.xmlSerializer.Load(drawingSheetStream);

			// Same completion step as in the path overload, so all three Read methods return a
			// full set of 1 to 500 sheets.
			drawingSheetProperty.Initialize();

            return drawingSheetProperty;
        }

        /// <summary>
        /// Save drawing sheet to file.
        /// </summary>
        /// <param name="drawingSheetFilePath">drawing sheet file path.</param>
        /// <param name="drawingSheet">drawing sheet.</param>
        public void Save(string drawingSheetFilePath, DrawingSheetProperty drawingSheet)
        {
            this.xmlSerializer.Save(drawingSheet, drawingSheetFilePath);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DrawingSheetAccessor()
        {
            // The serializer is created in the constructor; the Read and Save methods rely on it
            // and have no null checks of their own.
            this.xmlSerializer = new XmlSerializer<DrawingSheetProperty>();
        }
    }

    /// <summary>
    /// the item of drawing Sheet property.
    /// </summary>
    public class DrawingSheetItem :ICloneable
    {
        /// <summary>
        ///  drawing no.
        /// </summary>
        private int drawingNumber;

        /// <summary>
        /// drawing sheet size X.
        /// </summary>
        private int drawingSizeX;

        /// <summary>
        /// drawing sheet size Y.
        /// </summary>
        private int drawingSizeY;

        /// <summary>
        /// drawing name.
        /// </summary>
        private string drawingName;

        /// <summary>
        /// drawing comment.
        /// </summary>
        private string drawingComment;

        /// <summary>
        /// flag  set comment by name.
        /// </summary>
        private bool isSetCommentByName;

        /// <summary>
        /// Gets or sets drawingNumber.
        /// </summary>
        [XmlAttribute(AttributeName = "No", DataType = "int")]
        public int DrawingNumber
        {
            get
            {
                return this.drawingNumber;
            }
            set
            {
                this.drawingNumber = value;
            }
        }

        /// <summary>
        /// Gets or sets drawingSizeX.
        /// </summary>
        [XmlAttribute(AttributeName = "DrawingSizeX", DataType = "int")]
        public int DrawingSizeX
        {
            get
            {
                return this.drawingSizeX;
            }
            set
            {
                this.drawingSizeX = value;
            }
        }

        /// <summary>
        /// Gets or sets drawingSizeY.
        /// </summary>
        [XmlAttribute(AttributeName = "DrawingSizeY", DataType = "int")]
        public int DrawingSizeY
        {
            get
            {
                return this.drawingSizeY;
            }
            set
            {
                this.drawingSizeY = value;
            }
        }

        /// <summary>
        /// Gets or sets drawingName.
        /// </summary>
        [XmlAttribute(AttributeName = "Name", DataType = "string")]
        public string DrawingName
        {
            get
            {
                return this.drawingName;
            }
            set
            {
                this.drawingName = value;
            }
        }

        /// <summary>
        /// Gets or sets drawingComment.
        /// </summary>
        [XmlAttribute(AttributeName = "Comment", DataType = "string")]
        public string DrawingComment
        {
            get
            {
                return this.drawingComment;
            }
            set
            {
                this.drawingComment = value;
            }
        }

        /// <summary>
        /// Gets or sets isSetCommentByName.
        /// </summary>
        [XmlAttribute(AttributeName = "IsSetCommentByName", DataType = "boolean")]
        public bool IsSetCommentByName
        {
            get
            {
                return this.isSetCommentByName;
            }
            set
            {
                this.isSetCommentByName = value;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DrawingSheetItem(int number, string name = "", string comment = "", int sizeX = 1024, int sizeY = 686, bool isSetCommentAuto = false)
        {
            this.drawingNumber = number;
            this.drawingSizeX = sizeX;
            this.drawingSizeY = sizeY;
            this.drawingName = name;
            this.drawingComment = comment;
            this.isSetCommentByName = isSetCommentAuto;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DrawingSheetItem()
        {
        }

        /// <summary>
        /// clone drawing sheet item.
        /// </summary>
        /// <returns>drawing sheet item.</returns>
        public object Clone()
        {
            // All of the fields are value types or strings, so this copy shares no mutable state
            // with the source.
            return new DrawingSheetItem(this.drawingNumber, this.drawingName, this.drawingComment, this.drawingSizeX, this.drawingSizeY, this.isSetCommentByName);
        }
    }

    /// <summary>
    /// the control module drawing sheet manager class.
    /// </summary>
    [XmlRoot(ElementName = "DrawingSheetProperty")]
    public class DrawingSheetProperty : IDrawingSheetProperty, ICloneable
    {
        /// <summary>
        /// define drawing sheet item field.
        /// </summary>
        private List<DrawingSheetItem> drawingSheetItems;

        /// <summary>
        /// Gets DrawingSheetItems property.
        /// </summary>
        [XmlElement(ElementName = "DrawingSheet")]
        public List<DrawingSheetItem> DrawingSheetItems
        {
            get
            {
                return this.drawingSheetItems;
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public DrawingSheetProperty()
        {
            this.drawingSheetItems = new List<DrawingSheetItem>();
        }

        /// <summary>
        /// Initialize.
        /// </summary>
        public void Initialize()
        {
            // Duplicate sheet numbers in the loaded file make GetAllDrawingSheetItem throw here,
            // so a file with duplicates cannot be initialized.
            Dictionary<int, DrawingSheetItem> drawingSheets = this.GetAllDrawingSheetItem();

            // Sheet numbers run from 1 to 500 inclusive; numbers outside this range that were in
            // the file are kept, and missing numbers are appended at the end, so the list is not
            // sorted.
            for (int i = 1; i <= 500; i++)
            {
                if (!drawingSheets.ContainsKey(i))
                {
                    DrawingSheetItem newSheet = new DrawingSheetItem(i, "", "", 1024, 686, false);
                    this.drawingSheetItems.Add(newSheet);
                }
            }
        }

        /// <summary>
        /// Get all drawingsheet item.
        /// </summary>
        /// <returns>all drawingsheet item.</returns>
        public Dictionary<int, DrawingSheetItem> GetAllDrawingSheetItem()
        {
            Dictionary<int, DrawingSheetItem> allSheetItems = new Dictionary<int, DrawingSheetItem>();
            foreach (DrawingSheetItem drawingSheetItem in this.drawingSheetItems)
            {
                // Dictionary.Add throws ArgumentException when two sheets share a number.
                allSheetItems.Add(drawingSheetItem.DrawingNumber, drawingSheetItem);
            }

            return allSheetItems;
        }

        /// <summary>
        /// Get drawingsheet item.
        /// </summary>
        /// <param name="drawingNumber">drawing No.</param>
        /// <returns>drawingsheet item.</returns>
        public DrawingSheetItem GetDrawingSheetItem(int drawingNumber)
        {
            DrawingSheetItem drawingSheetItem = null;
            foreach (DrawingSheetItem i in this.drawingSheetItems)
            {
                if (i.DrawingNumber.Equals(drawingNumber))
                {
                    drawingSheetItem = i;
                    break;
                }
            }

            return drawingSheetItem;
        }

        /// <summary>
        /// Add drawing sheet item.
        /// </summary>
        /// <param name="item">drawing sheet item.</param>
        /// <returns>result。</returns>
        public bool AddDrawingSheetItem(DrawingSheetItem item)
        {
            bool result = false;

            if (item != null)
            {
                // Acts as an upsert by number: the old sheet is removed and the new one is
                // appended at the end, so the list order changes.
                foreach (DrawingSheetItem i in this.drawingSheetItems)
                {
                    if (i.DrawingNumber.Equals(item.DrawingNumber))
                    {
                        this.drawingSheetItems.Remove(i);
                        break;
                    }
                }
                this.drawingSheetItems.Add(item);
                result = true;
            }

            return result;
        }

        /// <summary>
        ///  Add drawing sheet item.
        /// </summary>
        /// <param name="drawingNumber">drawing No.</param>
        /// <param name="drawingName">drawing name.</param>
        /// <param name="drawingComment">drawing comment.</param>
        /// <param name="isSetCommentByName">is auto set comment by name.</param>
        /// <param name="drawingSizeX">drawing sheet size X.</param>
        /// <param name="drawingSizeY">drawing sheet size Y.</param>
        /// <returns>result。</returns>
        public bool AddDrawingSheetItem(
            int drawingNumber,
            string drawingName,
            string drawingComment,
            int drawingSizeX = 1024,
            int drawingSizeY = 686,
            bool isSetCommentByName = false)
        {
            // This overload always returns true.
            bool result = true;

            // del exist  drawingsheet.
            foreach (DrawingSheetItem i in this.drawingSheetItems)
            {
                if (i.DrawingNumber == drawingNumber)
                {
                    this.drawingSheetItems.Remove(i);
                    break;
                }
            }

            // add item.
            DrawingSheetItem item = new DrawingSheetItem(drawingNumber, drawingName, drawingComment, drawingSizeX, drawingSizeY, isSetCommentByName);

            this.drawingSheetItems.Add(item);

            return result;
        }

        /// <summary>
        /// Delete drawing sheet item.
        /// </summary>
        /// <param name="drawingNumber">drawingNumber.</param>
        public void DeleteDrawingSheetItem(int drawingNumber)
        {
            foreach (DrawingSheetItem item in this.drawingSheetItems)
            {
                if (item.DrawingNumber.Equals(drawingNumber))
                {
                    this.drawingSheetItems.Remove(item);
                    break;
                }
            }
        }

        /// <summary>
        /// Judge drawing sheet item exist or not.
        /// </summary>
        /// <param name="drawingNumber">drawingNumber.</param>
        /// <returns>result。</returns>
        public bool IsExist(int drawingNumber)
        {
            bool isexist = false;

            foreach (DrawingSheetItem item in this.drawingSheetItems)
            {
                if (item.DrawingNumber.Equals(drawingNumber))
                {
                    isexist = true;
                    break;
                }
            }

            return isexist;
        }

        /// <summary>
        /// Update drawing sheet item.
        /// </summary>
        /// <param name="latestItem">drawing sheet item.</param>
        public void UpdateDrawingSheetItem(DrawingSheetItem latestItem)
        {
            if (latestItem != null)
            {
                for (int index = 0; index < this.drawingSheetItems.Count; index++)
                {
                    if (this.drawingSheetItems[index].DrawingNumber.Equals(latestItem.DrawingNumber))
                    {
                        // The stored object is replaced by latestItem itself, so later changes
                        // made by the caller to that object change the stored sheet; an unknown
                        // number is silently ignored.
                        this.drawingSheetItems[index] = latestItem;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Set drawing sheet name.
        /// </summary>
        /// <param name="drawingNumber">drawing No.</param>
        /// <param name="sheetName">name.</param>
        /// <returns>result.</returns>
        public bool SetDrawingSheetName(int drawingNumber, string sheetName)
        {
            bool result = false;
            foreach (DrawingSheetItem item in this.drawingSheetItems)
            {
                if (item.DrawingNumber == drawingNumber)
                {
                    item.DrawingName = sheetName;
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Set drawing sheet comment.
        /// </summary>
        /// <param name="drawingNumber">drawing No.</param>
        /// <param name="sheetComment">comment.</param>
        /// <returns>result.</returns>
        public bool SetDrawingSheetComment(int drawingNumber, string sheetComment)
        {
            bool result = false;
            foreach (DrawingSheetItem item in this.drawingSheetItems)
            {
                if (item.DrawingNumber == drawingNumber)
                {
                    item.DrawingComment = sheetComment;
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Set drawing sheet size.
        /// </summary>
        /// <param name="drawingNumber">drawing No.</param>
        /// <param name="drawingSizeX">drawing sheet size X.</param>
        /// <param name="drawingSizeY">drawing sheet size Y.</param>
        /// <returns>result.</returns>
        public bool SetDrawingSheetSize(int drawingNumber, int drawingSizeX, int drawingSizeY)
        {
            bool result = false;
            foreach (DrawingSheetItem item in this.drawingSheetItems)
            {
                if (item.DrawingNumber == drawingNumber)
                {
                    item.DrawingSizeX = drawingSizeX;
                    item.DrawingSizeY = drawingSizeY;
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Set drawing sheet item.
        /// </summary>
        /// <param name="drawingNumber">drawing No.</param>
        /// <param name="drawingName">name.</param>
        /// <param name="drawingComment">comment.</param>
        /// <param name="isSetCommentByName">is autoset comment by name.</param>
        /// <param name="drawingSizeX">drawing sheet size X.</param>
        /// <param name="drawingSizeY">drawing sheet size Y.</param>
        /// <returns>result.</returns>
        public bool SetDrawingSheet(int drawingNumber, string drawingName, string drawingComment, int drawingSizeX, int drawingSizeY, bool isSetCommentByName)
        {
            bool result = false;
            foreach (DrawingSheetItem item in this.drawingSheetItems)
            {
                if (item.DrawingNumber == drawingNumber)
                {
                    item.DrawingName = drawingName;
                    item.DrawingComment = drawingComment;
                    item.DrawingSizeX = drawingSizeX;
                    item.DrawingSizeY = drawingSizeY;
                    item.IsSetCommentByName = isSetCommentByName;
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Set is set comment by name.
        /// </summary>
        /// <param name="drawingNumber">drawing No.</param>
        /// <param name="isSetCommentByName">is auto set comment by name.</param>
        /// <returns>result。</returns>
        public bool SetIsSetCommentByName(int drawingNumber, bool isSetCommentByName)
        {
            bool result = false;
            foreach (DrawingSheetItem item in this.drawingSheetItems)
            {
                if (item.DrawingNumber == drawingNumber)
                {
                    item.IsSetCommentByName = isSetCommentByName;
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Clone.
        /// </summary>
        /// <returns>drawingsheet property.</returns>
        public object Clone()
        {
            DrawingSheetProperty drawingSheetProperty = new DrawingSheetProperty();
            foreach (DrawingSheetItem item in this.drawingSheetItems)
            {
                DrawingSheetItem cloneitem = (DrawingSheetItem)item.Clone();
                // Each sheet is added through the upsert, so duplicate numbers in the source
                // collapse to the last one in the clone.
                drawingSheetProperty.AddDrawingSheetItem(cloneitem);
            }

            return drawingSheetProperty;
        }
    }
}
