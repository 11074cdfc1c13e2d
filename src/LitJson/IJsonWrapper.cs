/*
 * Contract for a JSON value that is both a list and an ordered dictionary; it reports its kind
 * through type checks and GetJsonType, reads and writes it through typed getters and setters, and
 * can serialize itself to a string or a JsonWriter.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace LitJson {
    /// <summary>
    /// Defines an object that supports custom binding.
    /// </summary>
    public interface IJsonWrapper :
		IList, IOrderedDictionary {
		
		bool IsArray   { get; }
		bool IsBoolean { get; }
		bool IsDouble  { get; }
        bool IsInt { get; }
        bool IsLong { get; }
		bool IsObject  { get; }
		bool IsString  { get; }

		bool       GetBoolean ();
		double     GetDouble  ();
		int        GetInt();
		long        GetLong();
		JsonType   GetJsonType ();
		string     GetString  ();

		void       SetBoolean (bool val);
		void       SetDouble  (double val);
		void       SetInt(int val);
		void       SetLong(long val);
		void       SetJsonType(JsonType type);
		void       SetString  (string val);

		string ToJson ();
		void   ToJson (JsonWriter writer);
	}
}
