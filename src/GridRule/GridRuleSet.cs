/*
 * Describes a set of grid rules for one item and editor type, and each rule's metadata, target
 * column and action condition, as data contract types that the rule accessors write and read.
 * GridRuleSet owns a list of GridRule objects, and each GridRule points at one GridActionCondition
 * through ActionCondition. A rule's target column type is held as a System.Type in memory and
 * persisted as its assembly-qualified name through a private string property. UserChecked and
 * TargetColumnDataType itself are not data members, so neither is persisted directly.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.GridRule
{
    /// <summary>
    /// Gridユーザ機能セット
    /// </summary>
    [DataContract]
    public class GridRuleSet
    {
        /// <summary>
        /// ユーザ機能リスト
        /// </summary>
        private List<GridRule> rules;

        /// <summary>
        /// Backing fields for EditorType and ItemId; neither gets a default, so ItemId is null
        /// until it is set or read.
        /// </summary>
        private GridEditorType editorType;
        private string itemId;

        /// <summary>
        /// 編集タイプ
        /// </summary>
        [DataMember]
        public GridEditorType EditorType
        {
            get => editorType;
            set => editorType = value;
        }

        /// <summary>
        /// アイテムId
        /// </summary>
        [DataMember]
        public string ItemId
        {
            get => itemId;
            set => itemId = value;
        }

        /// <summary>
        /// ルールリスト
        /// </summary>
        [DataMember]
        public List<GridRule> Rules
        {
            get { return rules; }
            // Only this class and the serializer can replace the list; callers add and remove
            // rules through the returned reference.
            private set { rules = value; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GridRuleSet()
        {
            // Gives callers an empty rule list to fill; a deserialized set gets its list from the
            // XML instead, since the data contract serializer skips constructors.
            rules = new List<GridRule>();
        }
    }

    /// <summary>
    /// Gridユーザ機能クラス
    /// </summary>
    [DataContract]
    public class GridRule
    {
        #region Public Properties

        /// <summary>
        /// ルールID
        /// </summary>
        private int id;
        /// <summary>
        /// ルール名
        /// </summary>
        private string name;

        /// <summary>
        /// 機能설계インポート者
        /// </summary>
        private string ruleAuthor;

        /// <summary>
        /// 機能設計更新者
        /// </summary>
        private string ruleUpdater;

        /// <summary>
        /// ルール説明
        /// </summary>
        private string description;
        /// <summary>
        /// 目标优先级
        /// </summary>
        private uint priority;
        /// <summary>
        /// タグ名
        /// </summary>
        private string targetColumn;

        /// <summary>
        /// 対象列のデータ型
        /// </summary>
        private Type targetColumnDataType;

        /// <summary>
        /// ルールアクション条件
        /// </summary>
        private GridActionCondition ruleActionCondition;

        /// <summary>
        /// 編集可能か否か
        /// </summary>
        private bool userChecked;

        /// <summary>
        /// 結果形式を出力する機能であるか否か
        /// </summary>
        private bool resultFormatChecked;

        /// <summary>
        /// 結果固定のフォーマット指定パラメータ
        /// </summary>
        private string formatFunctionParameter;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GridRule()
        {
            // Text fields start as empty strings rather than null, so a freshly built rule writes
            // empty elements; values read from XML are not defaulted here, because deserialization
            // skips this constructor.
            this.name = string.Empty;
            this.description = string.Empty;
            this.ruleAuthor = string.Empty;
            this.ruleUpdater = string.Empty;
            this.formatFunctionParameter = string.Empty;
            this.targetColumn = string.Empty;
            userChecked = false;
            // New rules get priority 1 unless a caller sets another value.
            priority = 1;
            userChecked = false;
            resultFormatChecked = false;
        }

        /// <summary>
        /// ID
        /// </summary>
        [DataMember]
        public int ID
        {
            get => id;
            set => id = value;
        }

        /// <summary>
        /// ルール名
        /// </summary>
        [DataMember]
        public string Name
        {
            get => name;
            set => name = value;
        }

        /// <summary>
        /// ルール作者
        /// </summary>
        [DataMember]
        public string RuleAuthor
        {
            get { return ruleAuthor; }
            set { ruleAuthor = value; }
        }

        /// <summary>
        /// ルール更新者
        /// </summary>
        [DataMember]
        public string RuleUpdater
        {
            get { return ruleUpdater; }
            set { ruleUpdater = value; }
        }

        /// <summary>
        /// ルール説明
        /// </summary>
        [DataMember]
        public string Description
        {
            get => description;
            set => description = value;
        }

        /// <summary>
        /// 优先
        /// </summary>
        [DataMember]
        public uint Priority
        {
            get => priority;
            set => priority = value;
        }

        /// <summary>
        /// 対象の列
        /// </summary>
        [DataMember]
        public string TargetColumn
        {
            get => targetColumn;
            set => targetColumn = value;
        }

        /// <summary>
        /// 対象列のデータ型
        /// </summary>
        public Type TargetColumnDataType
        {
            // Not a data member itself; it is persisted through TargetColumnDataTypeString below,
            // which carries the data member name TargetColumnDataType.
            get => targetColumnDataType;
            set => targetColumnDataType = value;
        }

        /// <summary>
        /// 対象列のデータ型の文字列
        /// </summary>
        [DataMember(Name = "TargetColumnDataType")]
        private string TargetColumnDataTypeString
        {
            // Writes the assembly-qualified name, for example "System.Int32, " followed by the
            // display name of its assembly for typeof(int); a null type writes null.
            get => TargetColumnDataType?.AssemblyQualifiedName;
            // On read, Type.GetType resolves the name and returns null when the type cannot be
            // found, so an unresolvable name leaves TargetColumnDataType null rather than failing
            // the read.
            set => TargetColumnDataType = (value == null) ? null : Type.GetType(value);
        }

        /// <summary>
        /// 編集可能か否か
        /// </summary>
        public bool UserChecked
        {
            // Not a data member, so it is neither written nor read; a deserialized rule always has
            // it false.
            get => userChecked;
            set => userChecked = value;
        }

        /// <summary>
        /// ルールアクション条件
        /// </summary>
        [DataMember]
        public GridActionCondition ActionCondition
        {
            // The constructor creates no condition, so this is null on a new rule until one is
            // assigned.
            get => ruleActionCondition;
            set => ruleActionCondition = value;
        }

        /// <summary>
        /// 結果形式を出力する機能であるか否か
        /// </summary>
        [DataMember]
        public bool ResultFormatChecked
        {
            get => resultFormatChecked;
            set => resultFormatChecked = value;
        }

        /// <summary>
        /// フォーマット指定パラメータ
        /// </summary>
        [DataMember]
        public string FormatFunctionParameter
        {
            get => formatFunctionParameter;
            set => formatFunctionParameter = value;
        }

        #endregion Public Properties
    }
}
