/*
 * Abstract base naming a property and describing it, with the kind of value it carries; all three
 * are fixed at construction.
 */
using Common.Services.Interfaces;
using System;

namespace Common.Services.Models
{
    public abstract class PropertyValue : IPropertyValue
    {
        protected PropertyValue(String name, String description, ValueType valueType)
        {
            Name = name;
            Description = description;
            ValueType = valueType;
        }
        public string Name { get; }
        public string Description { get; }
        public ValueType ValueType { get; }
    }
}
