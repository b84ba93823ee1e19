/*
 * Maps a Type to an AdapterBuilder, stored in the base dictionary under the type's FullName
 * string, so two Type objects with the same full name share one entry.
 */
using System;
using Priveren.Web.Resources;

namespace Priveren.Web.Client
{
	[Localize(ResourceBaseName="Priveren.Web.Resources.Strings",Mode=LocalizeAttribute.LocalizeMode.Markup)]
	public class AdapterCollection : System.Collections.DictionaryBase
    {
		private string GetKey(Type key)
        {
			return key.FullName;
		}

		public AdapterCollection()
        {
		}

		public void Add(Type key, AdapterBuilder value)
        {
			// Dictionary.Add throws when that full name is already present, whereas the indexer
			// setter replaces the existing builder.
			Dictionary.Add(GetKey(key), value);
		}

		public bool Contains(Type key)
        {
			return Dictionary.Contains(GetKey(key));
		}

		public void Remove(Type key)
        {
			Dictionary.Remove(GetKey(key));
		}

		public AdapterBuilder this[Type key]
        {
			get
            {
				return (AdapterBuilder) Dictionary[GetKey(key)];
			}
			set
            {
				Dictionary[GetKey(key)] = value;
			}
		}
	}
}
