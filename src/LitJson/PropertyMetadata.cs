/*
 * Value type bundling a MemberInfo with its Type, an Alias string and Include flag.
 */
using System;
using System.Reflection;

namespace LitJson
{
    internal struct PropertyMetadata
    {
        public MemberInfo Info { get; set; }
        public bool       IsField { get; set; }
        public Type       Type { get; set; }
        
        public string Alias { get; set; }

        public bool Include { get; set; }
    }
}
