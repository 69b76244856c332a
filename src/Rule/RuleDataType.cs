using System.Runtime.Serialization;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Modules.Enums;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Rule
{
    /// <summary>
    /// Rule data type
    /// </summary>
    [DataContract]
    public enum RuleDataType
    {
        /// <summary>
        /// Internal usaged only
        /// </summary>
        [EnumMember]
        BLANK,

        /// <summary>
        /// String value
        /// </summary>
        [EnumMember]
        String,

        /// <summary>
        /// item data type
        /// </summary>
        [EnumMember]
        Double,

        /// <summary>
        /// item data type
        /// </summary>
        [EnumMember]
        Integer,

        /// <summary>
        /// DCI, AI, AO, DO, DC, SW data type name selected from the IOTYP attribute of the parameter definition table
        /// Hexadecimal value as string
        /// </summary>
        [EnumMember]
        Hexadecimal,
        
        /// <summary>
        /// The self Module reference type.
        /// It will be access from the current selected tag value.
        /// </summary>
        [EnumMember]
        SelfRef
    }

    /// <summary>
    /// Reference Object Type
    /// </summary>
    [DataContract]
    public enum ReferenceObjectType
    {
        /// <summary>
        /// Internal usaged only
        /// </summary>
        [EnumMember]
        BLANK,

        /// <summary>
        /// IOC object
        /// </summary>
        [EnumMember]
        IOC,

        /// <summary>
        /// Element object
        /// </summary>
        [EnumMember]
        Element,

        /// <summary>
        /// Module object
        /// </summary>
        [EnumMember]
        Module,

        /// <summary>
        /// String value
        /// </summary>
        [EnumMember]
        String,

        /// <summary>
        /// Number value
        /// </summary>
        [EnumMember]
        Number,

        /// <summary>
        /// Can mean FB, Module, Logic, constant
        /// </summary>
        [EnumMember]
        Row,

        /// <summary>
        /// IOAliasName objecct
        /// </summary>
        [EnumMember]
        IOAlias,
    }

    /// <summary>
    /// Reference object parameter type
    /// </summary>
    [DataContract]
    public enum ReferenceObjectParameterType
    {
        /// <summary>
        /// Internal usaged only
        /// </summary>
        [EnumMember]
        BLANK,

        /// <summary>
        /// Reference string for PIO name from IOC object
        /// </summary>
        [EnumMember]
        PIOName,

        /// <summary>
        /// Reference string for IOC object column name
        /// </summary>
        [EnumMember]
        IOCColumnName,

        /// <summary>
        /// Reference string for Element Object object
        /// </summary>
        [EnumMember]
        ElementName,

        /// <summary>
        /// parameter name of the tag. Specify the internal name. ex) CONFIG
        /// </summary>
        [EnumMember]
        ParameterName,

        /// <summary>
        /// parameter attribute name of the tag. Specify the internal name. ex)VALUE
        /// </summary>
        [EnumMember]
        PropertyName,

        /// <summary>
        /// string
        /// </summary>
        [EnumMember]
        String,

        /// <summary>
        /// Number
        /// </summary>
        [EnumMember]
        Numeric,

        /// <summary>
        /// Grid column name
        /// </summary>
        [EnumMember]
        GridColumnName,

        /// <summary>
        /// IOAlias name
        /// </summary>
        [EnumMember]
        IOAliasName
    }

    /// <summary>
    /// Reference Object Function Type
    /// </summary>
    [DataContract]
    public enum ReferenceObjectFunctionType
    {
        /// <summary>
        /// Internal usaged only
        /// </summary>
        [EnumMember]
        BLANK,

        /// <summary>
        /// A is B (Item value and data source value is same)
        /// </summary>
        [EnumMember]
        Equals,

        /// <summary>
        /// A is NOT B ( item value is NOT same as the data source value)
        /// </summary>
        [EnumMember]
        IsNotEqual,

        /// <summary>
        /// A is Empty ( such as "" for string)
        /// </summary>
        [EnumMember]
        IsEmpty,

        /// <summary>
        /// A is NOT Empty ( such as "" for string)
        /// </summary>
        [EnumMember]
        IsNotEmpty,

        /// <summary>
        /// A contains B ( such as for string)
        /// </summary>
        [EnumMember]
        Contains,

        /// <summary>
        /// A does not contain B ( such as for string)
        /// </summary>
        [EnumMember]
        DoesNotContain,

        /// <summary>
        /// A is greater than B ( such as for numaric)
        /// </summary>
        [EnumMember]
        GreaterThan,

        /// <summary>
        /// A is smaller than B ( such as for numaric)
        /// </summary>
        [EnumMember]
        LessThan,

        /// <summary>
        /// Matching with regular expression
        /// </summary>
        [EnumMember]
        Match,

        /// <summary>
        /// Uses left string
        /// </summary>
        [EnumMember]
        Left,

        /// <summary>
        /// Uses right string
        /// </summary>
        [EnumMember]
        Right,

        /// <summary>
        /// Uses specified area of string.
        /// Example:
        /// "ABCDEF".Mid(1,2) => "AB"
        /// </summary>
        [EnumMember]
        Mid,

        /// <summary>
        /// Gets the length of the specified string.
        /// Example:
        /// "ABCDEF".Length() => 6
        /// </summary>
        [EnumMember]
        Length,

        /// <summary>
        /// Pads the specified string with a specified number of specified characters at the left.
        /// Example:
        /// "01".PadLeft(4, "0") => "0001"
        /// </summary>
        [EnumMember]
        PadLeft,

        /// <summary>
        /// Pads the specified string with a specified number of specified characters at the right.
        /// Example:
        /// "01".PadRight(4, "0") => "0100"
        /// </summary>
        [EnumMember]
        PadRight,

        /// <summary>
        /// Remove the specified character in the set from the starting and ending positions in string.
        /// </summary>
        [EnumMember]
        Trim,

        /// <summary>
        /// Removes the specified character from the starting position of a string.
        /// </summary>
        [EnumMember]
        TrimLeft,

        /// <summary>
        /// Removes the specified character from the ending position of a string.
        /// </summary>
        [EnumMember]
        TrimRight,

        /// <summary>
        /// Returns a string with all the characters in upper case.
        /// </summary>
        [EnumMember]
        ToUpper,

        /// <summary>
        /// Returns a string with all the characters in lower case.
        /// </summary>
        [EnumMember]
        ToLower,

        /// <summary>
        /// Get the string of reference object parameter value.
        /// </summary>
        [EnumMember]
        Get,

        /// <summary>
        /// Formatting the string.
        /// Example:
        /// "A {0} B {1}".Format(param1,param2)
        /// </summary>
        [EnumMember]
        Format,

        /// <summary>
        /// Returns the square root value.
        /// Example:
        /// "4".SQRT() => "2"
        /// </summary>
        [EnumMember]
        SQRT,

        /// <summary>
        /// Sets the module tag name set with module tag name search rule 
        /// to the target block parameter LABEL.
        /// Uses, when formatting string for LABEL parameter value, only for target block.
        /// </summary>
        [EnumMember]
        TagNameReplace
    }

    /// <summary>
    /// Rule condition operator type
    /// </summary>
    [DataContract]
    public enum ConditionOperatorType
    {
        /// <summary>
        /// Internal usaged only
        /// </summary>
        [EnumMember]
        BLANK,

        /// <summary>
        /// And
        /// </summary>
        [EnumMember]
        And,

        /// <summary>
        /// Or
        /// </summary>
        [EnumMember]
        Or
    }

    /// <summary>
    /// Rule set action operator type
    /// </summary>
    [DataContract]
    public enum ActionOperatorType
    {
        /// <summary>
        /// Internal usaged only
        /// </summary>
        [EnumMember]
        BLANK,

        /// <summary>
        /// Appedn two parameters value
        /// </summary>
        [EnumMember]
        Append,

        /// <summary>
        /// Action for item value
        /// </summary>
        [EnumMember]
        Plus,

        /// <summary>
        /// Action for item value
        /// </summary>
        [EnumMember]
        Minus,

        /// <summary>
        /// Action for item value
        /// </summary>
        [EnumMember]
        Multiply,

        /// <summary>
        /// Action for item value
        /// </summary>
        [EnumMember]
        Divide
    }
}
