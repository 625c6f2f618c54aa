using System;
using System.Collections.Generic;
using C1.ExpressionEditor.Localization;

namespace C1.ExpressionEditor.Engine
{
    /// <summary>An argument of a function item: its key names it and its description.</summary>
    public class Argument
    {
        public Argument(string key, Type type) : this(key, new[] { type }) { }

        public Argument(string key, Type[] types)
        {
            Key = key;
            Types = types;
        }

        public string Key { get; }
        public string Name => Key.Substring(Key.LastIndexOf('.') + 1);
        public Type[] Types { get; }
        public bool IsShowDescription { get; set; } = true;
        public string Description => RuntimeStrings.GetDescription(Key);
    }

    /// <summary>A field, constant, operator or function as the editor lists it.</summary>
    public class ExpressionItem
    {
        private string _description;

        public ExpressionItem(string name, string syntax, ItemType itemType)
            : this(name, syntax, itemType == ItemType.Field ? name : null, itemType) { }

        /// <summary>For an alias, fieldName is the real field.</summary>
        public ExpressionItem(string name, string syntax, string fieldName, ItemType itemType)
        {
            Name = name;
            Syntax = syntax;
            FieldName = fieldName;
            ItemType = itemType;
        }

        public string Name { get; }
        public string Syntax { get; }
        public string FieldName { get; }
        public ItemType ItemType { get; }
        public List<Argument> Arguments { get; set; }
        public bool IsMultiArguments { get; set; }

        /// <summary>The built-in description for the name unless one is set.</summary>
        public string Description
        {
            get { return _description ?? RuntimeStrings.GetDescription(Name); }
            set { _description = value; }
        }
    }
}
