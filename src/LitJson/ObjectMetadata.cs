/*
 * Value type pairing an element Type and a dictionary flag with a map of PropertyMetadata keyed by
 * string. Copying the struct copies the Properties reference, so copies share one dictionary.
 */
using System;
using System.Collections.Generic;

namespace LitJson
{
    internal struct ObjectMetadata
    {
        private Type element_type;
        private bool is_dictionary;
        /// <summary>
        /// Starts null until assigned.
        /// </summary>
        private IDictionary<string, PropertyMetadata> properties;

        public Type ElementType
        {
            get
            {
                return element_type;
            }

            set { element_type = value; }
        }

        public bool IsDictionary
        {
            get { return is_dictionary; }
            set { is_dictionary = value; }
        }

        public IDictionary<string, PropertyMetadata> Properties
        {
            get { return properties; }
            set { properties = value; }
        }
    }
}
