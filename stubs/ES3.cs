// Stand-in for Easy Save 3 (ES3): keyed values in JSON files under Application.persistentDataPath, through Newtonsoft.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using UnityEngine;

public static class ES3
{
    // Saves what Unity would serialise: instance fields (public or [SerializeField]), no properties, no engine objects.
    class FieldsResolver : DefaultContractResolver
    {
        static bool IsEngineObject(Type t)
        {
            if (typeof(UnityEngine.Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return IsEngineObject(t.GetElementType());
            return t.IsGenericType && typeof(IEnumerable).IsAssignableFrom(t) && t.GetGenericArguments().Any(IsEngineObject);
        }

        /// <summary>
        /// Fields holding engine objects, or arrays or generic collections of them, are skipped and
        /// never saved in this stub, whereas Easy Save 3 stores such fields as references.
        /// </summary>
        protected override List<MemberInfo> GetSerializableMembers(Type objectType)
        {
            var fields = new List<MemberInfo>();
            for (Type t = objectType; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                        && !IsEngineObject(f.FieldType) && !typeof(Delegate).IsAssignableFrom(f.FieldType)
                        && !fields.Any(m => m.Name == f.Name))
                        fields.Add(f);
            return fields;
        }

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            JsonProperty p = base.CreateProperty(member, memberSerialization);
            p.Readable = p.Writable = true;
            return p;
        }

        protected override JsonObjectContract CreateObjectContract(Type objectType)
        {
            JsonObjectContract c = base.CreateObjectContract(objectType);
            if (!objectType.IsAbstract && !objectType.IsInterface)
            {
                ConstructorInfo ctor = objectType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                c.DefaultCreator = ctor != null ? () => ctor.Invoke(null) : () => RuntimeHelpers.GetUninitializedObject(objectType);
                c.DefaultCreatorNonPublic = false;
            }
            return c;
        }
    }

    static readonly FieldsResolver resolver = new FieldsResolver();
    // A new serializer for each call: reference ids start afresh in each value.
    static JsonSerializer Serializer() => JsonSerializer.Create(new JsonSerializerSettings
    {
        ContractResolver = resolver,
        TypeNameHandling = TypeNameHandling.Auto,
        PreserveReferencesHandling = PreserveReferencesHandling.Objects,
        ObjectCreationHandling = ObjectCreationHandling.Replace,
        FloatFormatHandling = FloatFormatHandling.String,
        MetadataPropertyHandling = MetadataPropertyHandling.ReadAhead,
    });

    static string FullPath(string filePath) => Path.GetFullPath(Path.Combine(Application.persistentDataPath, filePath));

    static JObject ReadFile(string path)
    {
        using var reader = new JsonTextReader(new StreamReader(path)) { FloatParseHandling = FloatParseHandling.Double, DateParseHandling = DateParseHandling.None };
        return JObject.Load(reader);
    }

    public static void Save<T>(string key, T value, string filePath)
    {
        string path = FullPath(filePath);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        // The whole file is parsed and rewritten on every Save, and this stub offers no
        // encryption, compression or caching settings, unlike Easy Save 3, which offers them
        // through ES3Settings.
        JObject file = File.Exists(path) ? ReadFile(path) : new JObject();
        var token = new JTokenWriter();
        Serializer().Serialize(token, value, typeof(T));
        file[key] = token.Token;
        string tmp = path + ".tmp";
        File.WriteAllText(tmp, file.ToString(Formatting.None));
        File.Move(tmp, path, true);
    }

    public static T Load<T>(string key, string filePath)
    {
        string path = FullPath(filePath);
        if (!File.Exists(path)) throw new FileNotFoundException("File \"" + path + "\" could not be found.", path);
        if (!ReadFile(path).TryGetValue(key, out JToken token)) throw new KeyNotFoundException("Key \"" + key + "\" was not found in file \"" + path + "\".");
        using var reader = new JTokenReader(token);
        return Serializer().Deserialize<T>(reader);
    }

    public static bool FileExists(string filePath) => File.Exists(FullPath(filePath));
}
