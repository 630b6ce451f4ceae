/*
 * Converts objects to and from JSON by reflecting over each type's own instance fields, public and
 * private, and uses the MiniJSON Json.Serialize and Json.Deserialize calls for the text.
 * Serialization runs through ObjectToJSON or ArrayToJSON into ObjectToDictionary.
 * ObjectToDictionary recurses into nested arrays, lists, dictionaries and class fields and builds
 * a tree of string-keyed dictionaries. Deserialization parses text into that same shape.
 * JSONToObject, JSONToMono and JSONListToObjects then match keys to field names and write values
 * back, recursing through DictionaryToObject for nested objects. GetPrimitiveGenericCollection and
 * GetPrimitiveArray turn parsed JSON arrays and objects into typed collections of primitives, and
 * the class holds no state between calls.
 */
using JalsaLio.MiniJSON;
using System;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace JalsaLio
{
	/// <summary>
	/// Field names are the JSON keys in both directions, so renaming a field changes what JSON it
	/// writes and which key it reads back.
	/// </summary>
	public static class JSONExtension
	{
		#region To Generics

		// Type of obj can be Array
		public static string ArrayToJSON( this object obj, string excludedFields = null, bool JSONableOnly = false ) {
			// Only three root shapes are handled: an array, a List<> and a Dictionary<,>. Any
			// other object ends at the null return. obj must not be null, because GetType is
			// called on it first. Each element is flattened with the same exclusion list and
			// JSONable filter, so the result is a JSON array of objects, or an object of objects
			// for a dictionary.
			if(obj.GetType().IsArray)
			{
				List<Dictionary<string, object> > dictionaries = new List<Dictionary<string, object>>( ); 
				Type aType = TypeHelperExtensions.GetEnumeratedType(obj.GetType());
				System.Array arrayInstance = Array.CreateInstance( aType, 0 );
				arrayInstance = obj as Array;
				if( arrayInstance != null ) {
					for( int i = 0; i < arrayInstance.Length; i++ ) {
						// A null element gives a null entry in the list, since ObjectToDictionary
						// returns null for null input.
						dictionaries.Add( ObjectToDictionary( arrayInstance.GetValue(i), excludedFields, JSONableOnly ) );
					}
				}
				return Json.Serialize( dictionaries );
			} else if( obj.GetType().IsGenericType ) {
				if(obj.GetType().GetGenericTypeDefinition() == typeof(List<>))
				{
					List<Dictionary<string, object>> dictionaries = new List<Dictionary<string, object>>( );
					Type genericListType = typeof(List<>);
					Type listOfFieldType = genericListType.MakeGenericType(obj.GetType());
					IList genericList = (IList)Activator.CreateInstance(listOfFieldType);
					genericList = obj as IList;
					for( int i = 0; i < genericList.Count; i++ ) {
						dictionaries.Add( ObjectToDictionary( genericList[i], excludedFields, JSONableOnly ) );
					}
					return Json.Serialize( dictionaries );
				} else if(obj.GetType().GetGenericTypeDefinition() == typeof(Dictionary<,>)) {
					Dictionary<string, Dictionary<string, object> > dictionaries = new Dictionary<string, Dictionary<string, object>>( );
					Type genericDictionaryType = typeof(Dictionary<,>);
					Type dictionaryType = genericDictionaryType.MakeGenericType(obj.GetType().GetGenericArguments());
					IDictionary genericDictionary = (IDictionary)Activator.CreateInstance(dictionaryType);
					genericDictionary = obj as IDictionary;
					// The foreach casts each key to String, so a dictionary whose keys are not
					// strings throws InvalidCastException here. Each value is flattened to a field
					// dictionary under its original key.
					foreach(String key in genericDictionary.Keys) {
						dictionaries.Add( key, ObjectToDictionary( genericDictionary[key], excludedFields, JSONableOnly ) );
					}
					return Json.Serialize( dictionaries );
				}
			}
			
			// Reached for non-collection objects and for generic types other than List<> and
			// Dictionary<,>, such as a HashSet<T>.
			return null;
		}
		
		#endregion
		
		#region Objects -> JSON
		
		// Use reflection to get all Fields of an Object and convert them to a JSON string
		public static string ObjectToJSON( this object obj, string excludedFields, bool JSONableOnly = false ){
			
			// Check if there are any excluded fields
			string[] excluded = null;
			// Exclusions match exact field names after splitting on commas with no trimming.
			// "hp,name" excludes hp and name, but "hp, name" excludes hp and " name". They apply
			// only to this object's own fields, because nested objects are flattened through the
			// overload that takes no exclusion list.
			List<string> excludedList = new List<string>( );
			if( !string.IsNullOrEmpty( excludedFields ) ) {
				excluded = excludedFields.Split(',');
				for( int i = 0; i < excluded.Length; i++ ) {
					excludedList.Add( excluded[i] );
				}
			}
			
			// Instantiate a dictionary that can be converted into a json string later
			Dictionary<string, object> dict = new Dictionary<string, object>( );
			
			// Get all public and private fields of this object type
			BindingFlags bindings = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
			// DeclaredOnly limits this to fields declared on the runtime type itself, so fields
			// inherited from a base class are not written.
			FieldInfo[] fields = obj.GetType().GetFields( bindings );
			int count = fields.Length;
			// Writes the field count and then each field's type and name to the Unity console on
			// every call.
			Debug.Log( count );
			for( int i = 0; i <count; i++ ) {
				Debug.Log( fields[i].FieldType +" "+ fields[i].Name );
				// Auto-property backing fields have compiler-generated names containing
				// ">k__BackingField" and are skipped, so auto-property values are not written by
				// this method. ObjectToDictionary has no such check.
				if( excludedList.Contains(fields[i].Name) ||
				   fields[i].Name.Contains(">k__BackingField")) continue;
				
				// Check for attributes
				if( JSONableOnly && fields[i].GetCustomAttributes( typeof( JSONableField ), true ).Length < 1 ) continue;
				
				// Only exactly string, int, float and bool match here, and they are stored as-is.
				// A long, double or enum field is not a class and reaches the final else, which
				// logs and writes nothing.
				if( 
				   fields[i].FieldType == typeof(string) || 
				   fields[i].FieldType == typeof(int) || 
				   fields[i].FieldType == typeof(float) || 
				   fields[i].FieldType == typeof(bool) 
				   ) {
					dict.Add( fields[i].Name, fields[i].GetValue( obj ) );
				} else if( fields[i].FieldType == typeof(string[]) || 
				          fields[i].FieldType == typeof(int[]) || 
				          fields[i].FieldType == typeof(float[]) || 
				          fields[i].FieldType == typeof(bool[]) ||
				          
				          // List of primitives
				          fields[i].FieldType == typeof(List<string>) ||
				          fields[i].FieldType == typeof(List<int>) ||
				          fields[i].FieldType == typeof(List<float>) ||
				          fields[i].FieldType == typeof(List<bool>) ||
				          
				          // Dictionaries of primitives
				          fields[i].FieldType == typeof(Dictionary<string, string>) ||
				          fields[i].FieldType == typeof(Dictionary<string, int>) ||
				          fields[i].FieldType == typeof(Dictionary<string, float>) ||
				          fields[i].FieldType == typeof(Dictionary<string, bool>)
				          ) {
					// Arrays, lists and string-keyed dictionaries of the four primitives are
					// stored as the collection object itself, and Json.Serialize walks them later.
					dict.Add( fields[i].Name, fields[i].GetValue( obj ) );
				} else if( fields[i].FieldType.IsArray ) {
					
					List< Dictionary<string, object> > dictionaries = new List< Dictionary<string, object> >( );
					Type aType = TypeHelperExtensions.GetEnumeratedType(fields[i].FieldType);
					System.Array arrayInstance = Array.CreateInstance( aType, 0 );
					// A null array field leaves dictionaries empty, so it is written as an empty
					// array rather than null.
					arrayInstance = fields[i].GetValue(obj) as Array;
					if( arrayInstance != null ) {
						for( int j = 0; j < arrayInstance.Length; j++ ) {
							// Each element is flattened by recursion with the JSONable filter but
							// no exclusions. Struct elements come back boxed from GetValue and are
							// reflected the same way.
							dictionaries.Add( ObjectToDictionary( arrayInstance.GetValue(j), JSONableOnly ) );
						}
					}
					// Stored as an object array of field dictionaries, with one per element. For
					// example, three elements give three dictionaries.
					dict.Add( fields[i].Name, dictionaries.ToArray( ) );
				} else if( fields[i].FieldType.IsGenericType ) {
					if(fields[i].FieldType.GetGenericTypeDefinition() == typeof(List<>))
					{
						List<Dictionary<string, object>> dictionaries = new List<Dictionary<string, object>>( );
						Type genericListType = typeof(List<>);
						Type listOfFieldType = genericListType.MakeGenericType(fields[i].FieldType);
						IList genericList = (IList)Activator.CreateInstance(listOfFieldType);
						// A null list field leaves the result empty, so it is written as an empty
						// list.
						genericList = fields[i].GetValue(obj) as IList;
						if( genericList != null ) {
							for( int j = 0; j < genericList.Count; j++ ) {
								// Each element becomes a field dictionary by recursion, and
								// exclusions are not passed down.
								dictionaries.Add( ObjectToDictionary( genericList[j], JSONableOnly ) );
							}
						}
						dict.Add( fields[i].Name, dictionaries);
					} else if(fields[i].FieldType.GetGenericTypeDefinition() == typeof(Dictionary<,>)) {
						Dictionary<string, Dictionary<string, object>> dictionaries = new Dictionary<string, Dictionary<string, object>>( );
						Type genericDictionaryType = typeof(Dictionary<,>);
						Type dictionaryType = genericDictionaryType.MakeGenericType(fields[i].FieldType.GetGenericArguments());
						IDictionary genericDictionary = (IDictionary)Activator.CreateInstance(dictionaryType);
						genericDictionary = fields[i].GetValue(obj) as IDictionary;
						if( genericDictionary != null ) {
							// Keys are cast to String as in ArrayToJSON, and each value becomes a
							// field dictionary. A Dictionary<string, SomeClass> therefore turns
							// into a JSON object whose values are objects.
							foreach(String key in genericDictionary.Keys) {
								dictionaries.Add( key, ObjectToDictionary( genericDictionary[key], JSONableOnly ) );
							}
						}
						// A null dictionary field is written as an empty dictionary, not null.
						dict.Add( fields[i].Name, dictionaries);
					}
					
				} else if( fields[i].FieldType.IsClass ) {
					// Any other reference-type field is flattened by recursion. A null value
					// stores null, because ObjectToDictionary returns null for null input.
					dict.Add( fields[i].Name, ObjectToDictionary( fields[i].GetValue( obj ), JSONableOnly ) );
				} else {
					// Value types outside the four primitives, such as structs, enums, double and
					// long, end here and are left out of the output.
					Debug.Log("Nah");
				}
			}
			
			// The whole tree is serialized once, here, after recursion has reduced everything to
			// dictionaries, lists, arrays and primitives.
			string json = Json.Serialize( dict );
			return json;
		}
		
		public static string ObjectToJSON( this object obj, bool JSONableOnly = false) {
			// Passes no exclusions and forwards the JSONableOnly flag unchanged.
			return ObjectToJSON( obj, null, JSONableOnly );
		}
		
		// Use reflection to get all Fields of an Object and create a dictionary that can be serialized to json string
		// Works with nested dictionaries and arrays as well
		public static Dictionary<string, object> ObjectToDictionary( this object obj, string excludedFields, bool JSONableOnly = false ){
			
			// Returning null rather than an empty dictionary is what makes null nested fields and
			// null collection elements come out as null entries.
			if(obj == null) return null;
			// Check if there are any excluded fields
			string[] excluded = null;
			// Same comma split without trimming as in ObjectToJSON. Exclusions take effect only at
			// the level where they are passed, because every nested call below passes none.
			List<string> excludedList = new List<string>( );
			if( !string.IsNullOrEmpty( excludedFields ) ) {
				excluded = excludedFields.Split(',');
				for( int i = 0; i < excluded.Length; i++ ) {
					excludedList.Add( excluded[i] );
				}
			}
			
			// Instantiate a dictionary that can be converted into a json string later
			Dictionary<string, object> dict = new Dictionary<string, object>( );
			
			// Get all public and private fields of this object type
			BindingFlags bindings = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
			// Same field set as ObjectToJSON: only instance fields declared on the runtime type.
			// Unlike ObjectToJSON, auto-property backing fields are included under their
			// compiler-generated names.
			FieldInfo[] fields = obj.GetType().GetFields( bindings );
			int count = fields.Length;
			for( int i = 0; i <count; i++ ) {
				// Logs each field's type and name to the Unity console on every call, recursive
				// calls included.
				Debug.Log( fields[i].FieldType +" "+ fields[i].Name );
				if( excludedList.Contains(fields[i].Name) ) continue;
				
				// Check for attributes
				if( JSONableOnly && fields[i].GetCustomAttributes( typeof( JSONableField ), true ).Length < 1 ) continue;
				
				// Branch order matters. Exact scalar and primitive-collection types are tested
				// before the general IsArray and IsGenericType checks. Otherwise an int[] would
				// reach the array branch and each int would be reflected as an object.
				if( 
				   fields[i].FieldType == typeof(string) || 
				   fields[i].FieldType == typeof(int) || 
				   fields[i].FieldType == typeof(float) || 
				   fields[i].FieldType == typeof(bool) 
				   ) {
					dict.Add( fields[i].Name, fields[i].GetValue( obj ) );
				} else if( fields[i].FieldType == typeof(string[]) || 
				          fields[i].FieldType == typeof(int[]) || 
				          fields[i].FieldType == typeof(float[]) || 
				          fields[i].FieldType == typeof(bool[]) ||
				          
				          // List of primitives
				          fields[i].FieldType == typeof(List<string>) ||
				          fields[i].FieldType == typeof(List<int>) ||
				          fields[i].FieldType == typeof(List<float>) ||
				          fields[i].FieldType == typeof(List<bool>) ||
				          
				          // Dictionaries of primitives
				          fields[i].FieldType == typeof(Dictionary<string, string>) ||
				          fields[i].FieldType == typeof(Dictionary<string, int>) ||
				          fields[i].FieldType == typeof(Dictionary<string, float>) ||
				          fields[i].FieldType == typeof(Dictionary<string, bool>)
				          ) {
					dict.Add( fields[i].Name, fields[i].GetValue( obj ) );
				} else if( fields[i].FieldType.IsArray ) {
					
					// Arrays of non-primitive elements become a list of field dictionaries, and a
					// null array field gives an empty one.
					List< Dictionary<string, object> > dictionaries = new List< Dictionary<string, object> >( ); 
					Type aType = TypeHelperExtensions.GetEnumeratedType(fields[i].FieldType);
					System.Array arrayInstance = Array.CreateInstance( aType, 0 );
					arrayInstance = fields[i].GetValue(obj) as Array;
					if( arrayInstance != null ) {
						for( int j = 0; j < arrayInstance.Length; j++ ) {
							// The recursion carries the JSONable filter, but elements get no
							// exclusions.
							dictionaries.Add( ObjectToDictionary( arrayInstance.GetValue(j), JSONableOnly ) );
						}
					}
					// ToArray copies the collected dictionaries into an array of the same length
					// as the source array.
					dict.Add( fields[i].Name, dictionaries.ToArray( ) );
				} else if( fields[i].FieldType.IsGenericType ) {
					if(fields[i].FieldType.GetGenericTypeDefinition() == typeof(List<>))
					{
						List<Dictionary<string, object>> dictionaries = new List<Dictionary<string, object>>( );
						Type genericListType = typeof(List<>);
						Type listOfFieldType = genericListType.MakeGenericType(fields[i].FieldType);
						IList genericList = (IList)Activator.CreateInstance(listOfFieldType);
						// A null list field leaves dictionaries empty, so the entry becomes an
						// empty list rather than null.
						genericList = fields[i].GetValue(obj) as IList;
						if( genericList != null ) {
							for( int j = 0; j < genericList.Count; j++ ) {
								dictionaries.Add( ObjectToDictionary( genericList[j], JSONableOnly ) );
							}
						}
						dict.Add( fields[i].Name, dictionaries);
					} else if(fields[i].FieldType.GetGenericTypeDefinition() == typeof(Dictionary<,>)) {
						Dictionary<string, Dictionary<string, object>> dictionaries = new Dictionary<string, Dictionary<string, object>>( );
						Type genericDictionaryType = typeof(Dictionary<,>);
						Type dictionaryType = genericDictionaryType.MakeGenericType(fields[i].FieldType.GetGenericArguments());
						IDictionary genericDictionary = (IDictionary)Activator.CreateInstance(dictionaryType);
						genericDictionary = fields[i].GetValue(obj) as IDictionary;
						if( genericDictionary != null ) {
							// A key that is not a string throws InvalidCastException at this
							// foreach cast.
							foreach(String key in genericDictionary.Keys) {
								dictionaries.Add( key, ObjectToDictionary( genericDictionary[key], JSONableOnly ) );
							}
						}
						dict.Add( fields[i].Name, dictionaries);
					}
					
				} else if( fields[i].FieldType.IsClass ) {
					// Struct and other value-type fields not matched above are skipped here
					// without any log, whereas ObjectToJSON logs them.
					dict.Add( fields[i].Name, ObjectToDictionary( fields[i].GetValue( obj ), JSONableOnly ) );
				}
			}
			// Maps field names to primitives, primitive collections, or further nested
			// dictionaries and lists, ready for Json.Serialize.
			return dict;
		}
		
		public static Dictionary<string, object> ObjectToDictionary( this object obj, bool JSONableOnly = false) {
			// The recursive calls in this class resolve to this overload, because they pass a bool
			// as the second argument, which cannot bind to the string parameter.
			return ObjectToDictionary( obj, null, JSONableOnly );
		}
		
		#endregion
		
		#region JSON -> Objects
		
		/// <summary>
		/// Writes into an existing MonoBehaviour instead of creating one. Fields whose names are
		/// absent from the JSON keep their current values.
		/// </summary>
		public static void JSONToMono( this string json, MonoBehaviour behaviour ) {
			// Get all public and private fields of this object type
			BindingFlags bindings = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
			// Only fields declared on the behaviour's concrete class are read, so fields of a base
			// behaviour class are never set.
			FieldInfo[] fields = behaviour.GetType().GetFields( bindings );
			int count = fields.Length;
			
			Dictionary<string, object> dict = new Dictionary<string, object>( );
			// A root that is not a JSON object, or an object with no keys, makes the whole method
			// do nothing.
			dict = Json.Deserialize( json ) as Dictionary<string, object>;
			if( dict != null && dict.Count > 0 ) {
				for( int i = 0; i <count; i++ ) {
					// Keys must equal field names exactly, including case. string and bool values
					// are assigned without conversion, so a JSON number in a string field makes
					// SetValue throw ArgumentException. int, uint, long and ulong go through
					// Convert, which throws OverflowException for out-of-range values. float is
					// parsed from the value's text, so "2.5" and 2.5 both give 2.5f.
					if( dict.ContainsKey( fields[i].Name ) ) {
						// primitives
						if( fields[i].FieldType == typeof(string) || 
						   fields[i].FieldType == typeof(bool) ) {
							// string or bool, assign staright forward
							fields[i].SetValue( behaviour, dict[fields[i].Name] );
							
						} else if( fields[i].FieldType == typeof(int) ) {
							// int, convert if can
							fields[i].SetValue( behaviour, Convert.ToInt32( dict[fields[i].Name] ) );
						} else if( fields[i].FieldType == typeof(uint) ) {
							// uint, convert if can
							fields[i].SetValue( behaviour, Convert.ToUInt32( dict[fields[i].Name] ) );
						} else if( fields[i].FieldType == typeof(long) ) {
							// long, convert if can
							fields[i].SetValue( behaviour, Convert.ToInt64( dict[fields[i].Name] ) );
						} else if( fields[i].FieldType == typeof(ulong) ) {
							// ulong, convert if can
							fields[i].SetValue( behaviour, Convert.ToUInt64( dict[fields[i].Name] ) );
						} else if( fields[i].FieldType == typeof(float) ) {
							// float, convert if can
							fields[i].SetValue( behaviour, float.Parse( dict[fields[i].Name].ToString() ) );
						} else if( fields[i].FieldType == typeof(string[]) || 
						          fields[i].FieldType == typeof(int[]) || 
						          fields[i].FieldType == typeof(float[]) || 
						          fields[i].FieldType == typeof(bool[]) ||
						          
						          // List of primitives
						          fields[i].FieldType == typeof(List<string>) ||
						          fields[i].FieldType == typeof(List<int>) ||
						          fields[i].FieldType == typeof(List<float>) ||
						          fields[i].FieldType == typeof(List<bool>) ||
						          
						          // Dictionaries of primitives
						          fields[i].FieldType == typeof(Dictionary<string, string>) ||
						          fields[i].FieldType == typeof(Dictionary<string, int>) ||
						          fields[i].FieldType == typeof(Dictionary<string, float>) ||
						          fields[i].FieldType == typeof(Dictionary<string, bool>)
						          ) {
							// collection of primitives, either generic or array
							if( fields[i].FieldType.IsGenericType  ) {
								// Dictionary-of-primitive fields also take this path.
								fields[i].SetValue( behaviour, GetPrimitiveGenericCollection( fields[i], dict ) );
							} else if( fields[i].FieldType.IsArray ) {
								// GetPrimitiveArray builds a new array as long as the JSON array.
								// A value that is not a JSON array throws NullReferenceException
								// inside it.
								fields[i].SetValue( behaviour, GetPrimitiveArray( fields[i], dict ) );
							}
						} else if( fields[i].FieldType.IsArray ) {
							// Struct or some complex object
							Type aType = TypeHelperExtensions.GetEnumeratedType(fields[i].FieldType);
							// A JSON value that is not an array leaves jsonItems null, and the field
							// is left as it was.
							List<object> jsonItems = dict[fields[i].Name] as List<object>;
							
							if( jsonItems != null ){
								// The array is sized from the JSON list, so a JSON array of two
								// objects replaces the field with a new two-element array whatever
								// its old length.
								Array arrayInstance = Array.CreateInstance( aType, jsonItems.Count );
								for( int j = 0; j < jsonItems.Count; j++ ) {
									// An element that is not a JSON object gives a null dataDict.
									// DictionaryToObject then returns the fresh element unchanged,
									// so that slot holds a default-constructed instance.
									Dictionary<string, object> dataDict = jsonItems[j] as Dictionary<string, object>;
									// The element type must be a value type or have a public
									// parameterless constructor, or Activator.CreateInstance
									// throws. A struct element is filled inside its box, and the
									// box is what gets stored.
									object fieldObj = Activator.CreateInstance( aType );
									arrayInstance.SetValue( DictionaryToObject( dataDict, fieldObj ), j );
								}
								
								fields[i].SetValue( behaviour, arrayInstance );
							}
						} else if( fields[i].FieldType.IsGenericType ) {
							if(fields[i].FieldType.GetGenericTypeDefinition() == typeof(List<>))
							{
								Type aType = TypeHelperExtensions.GetEnumeratedType(fields[i].FieldType);
								Type genericListType = typeof(List<>);
								Type listOfFieldType = genericListType.MakeGenericType(aType);
								List<object> jsonItems = dict[fields[i].Name] as List<object>;
								// The empty list is made before the null check, but the field is
								// only assigned inside it. A non-array value therefore leaves the
								// field unchanged.
								IList genericList = (IList)Activator.CreateInstance(listOfFieldType);
								if(jsonItems != null) {
									for( int j = 0; j < jsonItems.Count; j++ ) {
										Dictionary<string, object> dataDict = jsonItems[j] as Dictionary<string, object>;
										object fieldObj = Activator.CreateInstance( aType );
										genericList.Add( DictionaryToObject( dataDict, fieldObj ) );
									}
									fields[i].SetValue( behaviour, genericList);
								}
							} else if(fields[i].FieldType.GetGenericTypeDefinition() == typeof(Dictionary<,>)) {
								Type aType = TypeHelperExtensions.GetEnumeratedType(fields[i].FieldType);
								Type genericDictionaryType = typeof(Dictionary<,>);
								// The dictionary type is rebuilt from the field's own key and
								// value types. Entries are added with the JSON keys, which are
								// strings, so a field whose key type is not string makes
								// IDictionary.Add throw ArgumentException.
								Type dictionaryType = genericDictionaryType.MakeGenericType(fields[i].FieldType.GetGenericArguments());	
								Dictionary<string, object> jsonObject = dict[fields[i].Name] as Dictionary<string, object>;
								IDictionary genericDictionary = (IDictionary)Activator.CreateInstance(dictionaryType);
								if(jsonObject != null) {
									foreach( KeyValuePair< string, object> entry in jsonObject  ) {
										Dictionary<string, object> dataDict = entry.Value as Dictionary<string, object>;
										// The created object must match the dictionary's value
										// type for Add to succeed. A value that is not a JSON
										// object gives a default-constructed one.
										object fieldObj = Activator.CreateInstance( aType );
										genericDictionary.Add( entry.Key, DictionaryToObject( dataDict, fieldObj ) );
									}
									fields[i].SetValue( behaviour, genericDictionary);
								}
							}
						} else if( fields[i].FieldType.IsClass ) {
							// A JSON value that is not an object leaves thisData null. Unlike the
							// collection branches, the field is still replaced, with a new
							// default-constructed instance that DictionaryToObject returns
							// untouched.
							Dictionary<string, object> thisData = dict[fields[i].Name] as Dictionary<string, object>;
							object fieldObj = Activator.CreateInstance( fields[i].FieldType );
							fields[i].SetValue( behaviour, DictionaryToObject( thisData, fieldObj ) );
						}
					}
				}
			}
		}
		
		public static T JSONToObject< T >( this string json ) {
			// T needs a public parameterless constructor. A root that is not a JSON object with at
			// least one key returns this fresh instance with its default values.
			T obj = Activator.CreateInstance< T >();
			// Get all public and private fields of this object type
			BindingFlags bindings = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
			// Same DeclaredOnly field set as JSONToMono, so fields T inherits from a base class
			// are not filled.
			FieldInfo[] fields = obj.GetType().GetFields( bindings );
			int count = fields.Length;
			
			Dictionary<string, object> dict = new Dictionary<string, object>( );
			dict = Json.Deserialize( json ) as Dictionary<string, object>;
			if( dict != null && dict.Count > 0 ) {
				for( int i = 0; i <count; i++ ) {
					// Matching and conversions follow the same rules as JSONToMono: exact
					// key-to-field-name match, direct assignment for string and bool, Convert for
					// the integer types and text parsing for float.
					if( dict.ContainsKey( fields[i].Name ) ) {
						// primitives
						if( fields[i].FieldType == typeof(string) || 
						   fields[i].FieldType == typeof(bool) ) {
							// string or bool, assign staright forward
							fields[i].SetValue( obj, dict[fields[i].Name] );
							
						} else if( fields[i].FieldType == typeof(int) ) {
							// int, convert if can
							fields[i].SetValue( obj, Convert.ToInt32( dict[fields[i].Name] ) );
						} else if( fields[i].FieldType == typeof(uint) ) {
							// uint, convert if can
							fields[i].SetValue( obj, Convert.ToUInt32( dict[fields[i].Name] ) );
						} else if( fields[i].FieldType == typeof(long) ) {
							// long, convert if can
							fields[i].SetValue( obj, Convert.ToInt64( dict[fields[i].Name] ) );
						} else if( fields[i].FieldType == typeof(ulong) ) {
							// ulong, convert if can
							fields[i].SetValue( obj, Convert.ToUInt64( dict[fields[i].Name] ) );
						} else if( fields[i].FieldType == typeof(float) ) {
							// float, convert if can
							fields[i].SetValue( obj, float.Parse( dict[fields[i].Name].ToString() ) );
						} else if( fields[i].FieldType == typeof(string[]) || 
					          fields[i].FieldType == typeof(int[]) || 
					          fields[i].FieldType == typeof(float[]) || 
					          fields[i].FieldType == typeof(bool[]) ||
					          
					          // List of primitives
					          fields[i].FieldType == typeof(List<string>) ||
					          fields[i].FieldType == typeof(List<int>) ||
					          fields[i].FieldType == typeof(List<float>) ||
					          fields[i].FieldType == typeof(List<bool>) ||
					          
					          // Dictionaries of primitives
					          fields[i].FieldType == typeof(Dictionary<string, string>) ||
					          fields[i].FieldType == typeof(Dictionary<string, int>) ||
					          fields[i].FieldType == typeof(Dictionary<string, float>) ||
					          fields[i].FieldType == typeof(Dictionary<string, bool>)
					          ) {
						// collection of primitives, either generic or array
						if( fields[i].FieldType.IsGenericType  ) {
							// Primitive lists and string-keyed primitive dictionaries are rebuilt
							// from the parsed array or object by GetPrimitiveGenericCollection.
							fields[i].SetValue( obj, GetPrimitiveGenericCollection( fields[i], dict ) );
						} else if( fields[i].FieldType.IsArray ) {
							// Arrays of primitives are rebuilt by GetPrimitiveArray at the JSON
							// array's length.
							fields[i].SetValue( obj, GetPrimitiveArray( fields[i], dict ) );
						}
					} else if( fields[i].FieldType.IsArray ) {
							// Struct or some complex object
							Type aType = TypeHelperExtensions.GetEnumeratedType(fields[i].FieldType);
							// As in JSONToMono, a value that is not an array leaves the field as it was.
							List<object> jsonItems = dict[fields[i].Name] as List<object>;
							// Here a missing or non-array value skips to the next field with
							// continue, which has the same effect as in JSONToMono: the field
							// keeps its value.
							if( jsonItems == null ) continue;
							// For example, a JSON array of three objects gives a three-element
							// array that replaces the field.
							Array arrayInstance = Array.CreateInstance( aType, jsonItems.Count );
							for( int j = 0; j < jsonItems.Count; j++ ) {
								Dictionary<string, object> dataDict = jsonItems[j] as Dictionary<string, object>;
								object fieldObj = Activator.CreateInstance( aType );
								arrayInstance.SetValue( DictionaryToObject( dataDict, fieldObj ), j );
							}
							
							fields[i].SetValue( obj, arrayInstance );
					} else if( fields[i].FieldType.IsGenericType ) {
							if(fields[i].FieldType.GetGenericTypeDefinition() == typeof(List<>))
							{
								Type aType = TypeHelperExtensions.GetEnumeratedType(fields[i].FieldType);
								Type genericListType = typeof(List<>);
								Type listOfFieldType = genericListType.MakeGenericType(aType);
								List<object> jsonItems = dict[fields[i].Name] as List<object>;
								// This branch checks for null before creating the list, so nothing
								// is allocated for a non-array value.
								if( jsonItems == null ) continue;
								IList genericList = (IList)Activator.CreateInstance(listOfFieldType);
								for( int j = 0; j < jsonItems.Count; j++ ) {
									Dictionary<string, object> dataDict = jsonItems[j] as Dictionary<string, object>;
									object fieldObj = Activator.CreateInstance( aType );
									genericList.Add( DictionaryToObject( dataDict, fieldObj ) );
								}
								fields[i].SetValue( obj, genericList);
							} else if(fields[i].FieldType.GetGenericTypeDefinition() == typeof(Dictionary<,>)) {
								Type aType = TypeHelperExtensions.GetEnumeratedType(fields[i].FieldType);
								Type genericDictionaryType = typeof(Dictionary<,>);
								Type dictionaryType = genericDictionaryType.MakeGenericType(fields[i].FieldType.GetGenericArguments());	
								Dictionary<string, object> jsonObject = dict[fields[i].Name] as Dictionary<string, object>;
								// A value that is not a JSON object skips the field, which keeps
								// its constructor value.
								if( jsonObject == null ) continue;
								IDictionary genericDictionary = (IDictionary)Activator.CreateInstance(dictionaryType);
								foreach( KeyValuePair< string, object> entry in jsonObject  ) {
									Dictionary<string, object> dataDict = entry.Value as Dictionary<string, object>;
									object fieldObj = Activator.CreateInstance( aType );
									genericDictionary.Add( entry.Key, DictionaryToObject( dataDict, fieldObj ) );
								}
								fields[i].SetValue( obj, genericDictionary);
							}
						} else if( fields[i].FieldType.IsClass ) {
							Dictionary<string, object> thisData = dict[fields[i].Name] as Dictionary<string, object>;
							object fieldObj = Activator.CreateInstance( fields[i].FieldType );
							// As in JSONToMono, a non-object value still replaces the field with a
							// fresh default instance.
							fields[i].SetValue( obj, DictionaryToObject( thisData, fieldObj ) );
						}
					}
				}
			}
			
			// Fields absent from the JSON keep whatever the constructor of T set.
			return obj;
		}
		
		// Seperate function to deserialize a list and its content into objects
		// Sometimes a JSON call might have a single object as root
		public static T[] JSONListToObjects<T>( this string json )
		{
			// Stays null when the root is not a JSON array or the array is empty, so callers must
			// check for null as well as for length.
			T[] toObjs = null;
			
			List<object> list = new List<object>( );
			list = Json.Deserialize( json ) as List<object>;
			if(list != null && list.Count > 0) {
				// One slot per JSON element. For example, "[{"a":1},5,{}]" gives a length-3 array
				// whose second and third slots stay default(T), because 5 is not an object and {}
				// has no keys.
				toObjs = new T[list.Count];
				for(int i = 0; i < list.Count; i++) {
					// T must have a public parameterless constructor. An instance is created even
					// for elements that are then skipped.
					T obj = Activator.CreateInstance<T>();
					Dictionary<string, object> dict = new Dictionary<string, object>( );
					dict = list[i] as Dictionary<string, object>;
					if( dict != null && dict.Count > 0 ) {
						// DictionaryToObject fills obj and returns the same reference, so the cast
						// back to T always matches.
						toObjs[i] = (T)DictionaryToObject(dict, obj);
					}
				}
			}
			
			return toObjs;
		}
		
		
		// Seperate function to deserialize a list and its content into objects
		// Sometimes a JSON call might have a single object as root
		public static T[] JSONListToObjects<T>( this string json, string lookUpKey )
		{
			// Expects a JSON object at the root and reads the array stored under lookUpKey, for
			// example "items" in {"items":[...]}.
			T[] toObjs = null;
			
			Dictionary<string, object> dictTop = new Dictionary<string, object>( );
			dictTop = Json.Deserialize( json ) as Dictionary<string, object>;
			// A non-object root, a root with no keys or a missing key all return null.
			if(dictTop != null && dictTop.Count > 0 && dictTop.ContainsKey(lookUpKey)) {
				List<object> list = new List<object>( );
				list = dictTop[lookUpKey] as List<object>;
				
				// Unlike the root-array overload, an empty array under the key gives a zero-length
				// array, not null. A value that is not an array gives null.
				if(list != null) {
					toObjs = new T[list.Count];
					for(int i = 0; i < list.Count; i++) {
						T obj = Activator.CreateInstance<T>();
						Dictionary<string, object> dict = new Dictionary<string, object>( );
						dict = list[i] as Dictionary<string, object>;
						// Non-object or empty elements leave default(T) in their slot, as in the
						// root-array overload.
						if( dict != null && dict.Count > 0 ) {
							toObjs[i] = (T)DictionaryToObject(dict, obj);
						}
					}
				}
			}
			
			return toObjs;
		}
		
		#endregion
		
		#region Utils
		
		// Works with nested dictionaries and arrays as well
		public static object DictionaryToObject( this Dictionary<string, object> dic, object toObject ) {
			// Get all public and private fields of this object type
			BindingFlags bindings = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
			// Fills toObject and returns the same reference. For a boxed struct the changes land
			// in that box, which is why every caller stores the returned value rather than the
			// original variable.
			FieldInfo[] fields = toObject.GetType().GetFields( bindings );
			int count = fields.Length;
			Dictionary<string, object> dict = dic;
			// Null or empty input returns toObject untouched. The callers rely on this to get
			// default-constructed nested objects for missing or non-object JSON values.
			if( dict != null && dict.Count > 0 ) {
				for( int i = 0; i <count; i++ ) {
					// Same branch order and conversions as JSONToObject. Each nested object, list
					// element or dictionary value recurses back into this method, so the depth of
					// recursion follows the depth of the JSON.
					if( dict.ContainsKey( fields[i].Name ) ) {
						
						// primitives
						if( fields[i].FieldType == typeof(string) || 
						   fields[i].FieldType == typeof(bool) ) {
							// string or bool, assign staright forward
							fields[i].SetValue( toObject, dict[fields[i].Name] );
						} else if( fields[i].FieldType == typeof(int) ) {
							// int, convert if can
							fields[i].SetValue( toObject, Convert.ToInt32( dict[fields[i].Name] ) );
						} else if( fields[i].FieldType == typeof(uint) ) {
							// uint, convert if can
							fields[i].SetValue( toObject, Convert.ToUInt32( dict[fields[i].Name] ) );
						} else if( fields[i].FieldType == typeof(long) ) {
							// long, convert if can
							fields[i].SetValue( toObject, Convert.ToInt64( dict[fields[i].Name] ) );
						} else if( fields[i].FieldType == typeof(ulong) ) {
							// ulong, convert if can
							fields[i].SetValue( toObject, Convert.ToUInt64( dict[fields[i].Name] ) );
						} else if( fields[i].FieldType == typeof(float) ) {
							// float, convert if can
							fields[i].SetValue( toObject, float.Parse( dict[fields[i].Name].ToString() ) );
						} else if( fields[i].FieldType == typeof(string[]) || 
						          fields[i].FieldType == typeof(int[]) || 
						          fields[i].FieldType == typeof(float[]) || 
						          fields[i].FieldType == typeof(bool[]) ||
						          
						          // List of primitives
						          fields[i].FieldType == typeof(List<string>) ||
						          fields[i].FieldType == typeof(List<int>) ||
						          fields[i].FieldType == typeof(List<float>) ||
						          fields[i].FieldType == typeof(List<bool>) ||
						          
						          // Dictionaries of primitives
						          fields[i].FieldType == typeof(Dictionary<string, string>) ||
						          fields[i].FieldType == typeof(Dictionary<string, int>) ||
						          fields[i].FieldType == typeof(Dictionary<string, float>) ||
						          fields[i].FieldType == typeof(Dictionary<string, bool>)
						          ) {
							// collection of primitives, either generic or array
							if( fields[i].FieldType.IsGenericType  ) {
								// Primitive lists and string-keyed primitive dictionaries are
								// rebuilt as new collections, replacing the field's old value.
								fields[i].SetValue( toObject, GetPrimitiveGenericCollection( fields[i], dict ) );
							} else if( fields[i].FieldType.IsArray ) {
								fields[i].SetValue( toObject, GetPrimitiveArray( fields[i], dict ) );
							}
						} else if( fields[i].FieldType.IsArray ) {
							// Struct or some complex object
							Type aType = TypeHelperExtensions.GetEnumeratedType(fields[i].FieldType);
							// A value that is not an array leaves the field as it was.
							List<object> jsonItems = dict[fields[i].Name] as List<object>;
							// A value that is not a JSON array leaves the field as it was.
							if( jsonItems == null ) continue;
							// A new array as long as the JSON array replaces the field's old one.
							Array arrayInstance = Array.CreateInstance( aType, jsonItems.Count );
							for( int j = 0; j < jsonItems.Count; j++ ) {
								Dictionary<string, object> dataDict = jsonItems[j] as Dictionary<string, object>;
								object fieldObj = Activator.CreateInstance( aType );
								arrayInstance.SetValue( DictionaryToObject( dataDict, fieldObj ), j );
							}
							
							fields[i].SetValue( toObject, arrayInstance );
						} else if( fields[i].FieldType.IsGenericType ) {
							if(fields[i].FieldType.GetGenericTypeDefinition() == typeof(List<>))
							{
								Type aType = TypeHelperExtensions.GetEnumeratedType(fields[i].FieldType);
								Type genericListType = typeof(List<>);
								Type listOfFieldType = genericListType.MakeGenericType(aType);
								List<object> jsonItems = dict[fields[i].Name] as List<object>;
								if( jsonItems == null ) continue;
								// A new list is built here, replacing whatever the field held.
								IList genericList = (IList)Activator.CreateInstance(listOfFieldType);
								for( int j = 0; j < jsonItems.Count; j++ ) {
									Dictionary<string, object> dataDict = jsonItems[j] as Dictionary<string, object>;
									object fieldObj = Activator.CreateInstance( aType );
									genericList.Add( DictionaryToObject( dataDict, fieldObj ) );
								}
								// Assigned only when the JSON value was an array, so non-array
								// values leave the field unchanged.
								fields[i].SetValue( toObject, genericList);
							} else if(fields[i].FieldType.GetGenericTypeDefinition() == typeof(Dictionary<,>)) {
								Type aType = TypeHelperExtensions.GetEnumeratedType(fields[i].FieldType);
								Type genericDictionaryType = typeof(Dictionary<,>);
								Type dictionaryType = genericDictionaryType.MakeGenericType(fields[i].FieldType.GetGenericArguments());	
								Dictionary<string, object> jsonObject = dict[fields[i].Name] as Dictionary<string, object>;
								// A value that is not a JSON object leaves the field as it was.
								if( jsonObject == null ) continue;
								IDictionary genericDictionary = (IDictionary)Activator.CreateInstance(dictionaryType);
								foreach( KeyValuePair< string, object> entry in jsonObject  ) {
									Dictionary<string, object> dataDict = entry.Value as Dictionary<string, object>;
									object fieldObj = Activator.CreateInstance( aType );
									genericDictionary.Add( entry.Key, DictionaryToObject( dataDict, fieldObj ) );
								}
								// Keys come straight from the JSON object, so the field's key type
								// must accept strings.
								fields[i].SetValue( toObject, genericDictionary);
							}
						} else if( fields[i].FieldType.IsClass ) {
							Dictionary<string, object> thisData = dict[fields[i].Name] as Dictionary<string, object>;
							object fieldObj = Activator.CreateInstance( fields[i].FieldType );
							// A non-object value still replaces the field with a fresh
							// default-constructed instance.
							fields[i].SetValue( toObject, DictionaryToObject( thisData, fieldObj ) );
						}
					}
				}
			}
			// The same object that was passed in, now with every matched field set.
			return toObject;
		}
		
		#endregion
		
		#region Helpers
		/// <summary>
		/// Converts a JSON array stored under field.Name into a typed List, or a JSON object into a
		/// typed Dictionary with string keys. It returns null for types it does not list. A missing
		/// or mismatched value throws NullReferenceException in foreach.
		/// </summary>
		public static object GetPrimitiveGenericCollection( FieldInfo field, Dictionary<string, object> data ) {
			// Exact type tests choose one conversion. String elements use ToString, so a JSON
			// number 5 in a List<string> becomes "5".
			if( field.FieldType == typeof(List<string>) ) {
				
				List<string> values = new List<string>( );
				List<object> data2 = data[field.Name] as List<object>;
				foreach( object obj in data2 ) {
					// A null element in the JSON array throws NullReferenceException at ToString.
					values.Add( obj.ToString( ) );
				}
				return values;
			} else if( field.FieldType == typeof(List<int>) ) {
				List<int> values = new List<int>( );
				List<object> data2 = data[field.Name] as List<object>;
				foreach( object obj in data2 ) {
					// Numbers go through their text form, so a parsed 7 becomes "7" and then 7. A
					// fractional value like 2.5 gives "2.5", and Convert.ToInt32 throws
					// FormatException on that.
					values.Add( Convert.ToInt32( obj.ToString( ) ) );
				}
				return values;
			} else if( field.FieldType == typeof(List<uint>) ) {
				List<uint> values = new List<uint>( );
				List<object> data2 = data[field.Name] as List<object>;
				foreach( object obj in data2 ) {
					values.Add( Convert.ToUInt32( obj.ToString( ) ) );
				}
				return values;
			} else if( field.FieldType == typeof(List<long>) ) {
				List<long> values = new List<long>( );
				List<object> data2 = data[field.Name] as List<object>;
				foreach( object obj in data2 ) {
					values.Add( Convert.ToInt64( obj.ToString( ) ) );
				}
				return values;
			} else if( field.FieldType == typeof(List<ulong>) ) {
				List<ulong> values = new List<ulong>( );
				List<object> data2 = data[field.Name] as List<object>;
				foreach( object obj in data2 ) {
					values.Add( Convert.ToUInt64( obj.ToString( ) ) );
				}
				return values;
			} else if( field.FieldType == typeof(List<float>) ) {
				List<float> values = new List<float>( );
				List<object> data2 = data[field.Name] as List<object>;
				foreach( object obj in data2 ) {
					// Parsed from the element's text, so 2.5 gives "2.5" and then 2.5f.
					values.Add( float.Parse( obj.ToString( ) ) );
				}
				return values;
			} else if( field.FieldType == typeof(List<bool>) ) {
				List<bool> values = new List<bool>( );
				List<object> data2 = data[field.Name] as List<object>;
				// The foreach unboxes each element to bool, so any element that is not a parsed
				// true or false throws InvalidCastException.
				foreach( bool b in data2 ) {
					values.Add( b );
				}
				return values;
			} else if( field.FieldType == typeof(Dictionary<string, string>) ) {
				Dictionary<string, string> values = new Dictionary<string, string>( );
				Dictionary<string, object> data2 = data[field.Name] as Dictionary<string, object>;
				foreach( KeyValuePair<string, object> entry in data2 ) {
					// Keys are copied unchanged, and a null value throws at ToString.
					values.Add( entry.Key, entry.Value.ToString( ) );
				}
				return values;
			} else if( field.FieldType == typeof(Dictionary<string, int>) ) {
				Dictionary<string, int> values = new Dictionary<string, int>( );
				Dictionary<string, object> data2 = data[field.Name] as Dictionary<string, object>;
				foreach( KeyValuePair<string, object> entry in data2 ) {
					// As in the list case, the value's text must be a whole number, or
					// Convert.ToInt32 throws FormatException.
					values.Add( entry.Key, Convert.ToInt32( entry.Value.ToString( ) ) );
				}
				return values;
			} else if( field.FieldType == typeof(Dictionary<string, float>) ) {
				Dictionary<string, float> values = new Dictionary<string, float>( );
				Dictionary<string, object> data2 = data[field.Name] as Dictionary<string, object>;
				foreach( KeyValuePair<string, object> entry in data2 ) {
					values.Add( entry.Key, float.Parse( entry.Value.ToString( ) ) );
				}
				return values;
			} else if( field.FieldType == typeof(Dictionary<string, bool>) ) {
				Dictionary<string, bool> values = new Dictionary<string, bool>( );
				Dictionary<string, object> data2 = data[field.Name] as Dictionary<string, object>;
				foreach( KeyValuePair<string, object> entry in data2 ) {
					// Unboxing cast, so each value must already be a bool.
					values.Add( entry.Key, (bool)entry.Value );
				}
				return values;
			}
			
			return null;
		}
		
		/// <summary>
		/// Array counterpart of GetPrimitiveGenericCollection. Each branch collects into a List and
		/// copies it out with ToArray, giving an array as long as the JSON array. Callers check
		/// ContainsKey first, and a value that is not a JSON array makes data2 null so that foreach
		/// throws NullReferenceException. Types other than the seven listed return null, which the
		/// caller then stores in the field.
		/// </summary>
		public static object GetPrimitiveArray( FieldInfo field, Dictionary<string, object> data ) {
			if( field.FieldType == typeof(string[]) ) {
				List<string> values = new List<string>( );
				List<object> data2 = data[field.Name] as List<object>;
				foreach( object obj in data2 ) {
					values.Add( obj.ToString( ) );
				}
				// For example, ["a", 3] gives the string array {"a", "3"}.
				string[] array = values.ToArray();
				return array;
			} else if( field.FieldType == typeof(int[]) ) {
				List<int> values = new List<int>( );
				List<object> data2 = data[field.Name] as List<object>;
				foreach( object obj in data2 ) {
					// Fractional or non-numeric text throws FormatException in Convert.ToInt32.
					values.Add( Convert.ToInt32( obj.ToString( ) ) );
				}
				int[] array = values.ToArray();
				return array;
			} else if( field.FieldType == typeof(uint[]) ) {
				List<uint> values = new List<uint>( );
				List<object> data2 = data[field.Name] as List<object>;
				foreach( object obj in data2 ) {
					values.Add( Convert.ToUInt32( obj.ToString( ) ) );
				}
				uint[] array = values.ToArray();
				return array;
			} else if( field.FieldType == typeof(long[]) ) {
				List<long> values = new List<long>( );
				List<object> data2 = data[field.Name] as List<object>;
				foreach( object obj in data2 ) {
					values.Add( Convert.ToInt64( obj.ToString( ) ) );
				}
				long[] array = values.ToArray();
				return array;
			} else if( field.FieldType == typeof(ulong[]) ) {
				List<ulong> values = new List<ulong>( );
				List<object> data2 = data[field.Name] as List<object>;
				foreach( object obj in data2 ) {
					values.Add( Convert.ToUInt64( obj.ToString( ) ) );
				}
				ulong[] array = values.ToArray();
				return array;
			} else if( field.FieldType == typeof(float[]) ) {
				List<float> values = new List<float>( );
				List<object> data2 = data[field.Name] as List<object>;
				foreach( object obj in data2 ) {
					values.Add( float.Parse( obj.ToString( ) ) );
				}
				float[] array = values.ToArray();
				return array;
			} else if( field.FieldType == typeof(bool[]) ) {
				List<bool> values = new List<bool>( );
				List<object> data2 = data[field.Name] as List<object>;
				// Each element is unboxed to bool, so a non-bool element throws
				// InvalidCastException.
				foreach( bool b in data2 ) {
					values.Add( b );
				}
				bool[] array = values.ToArray();
				return array;
			}
			
			// Reached for any array type other than the seven listed.
			return null;
		}
		
		#endregion
	}
}
