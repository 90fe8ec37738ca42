// Stand-in for the Easy Save 3 asset (ES3): values are kept under their keys as JSON in
// SaveFile.es3 in Application.persistentDataPath. A component is saved by value (its public fields
// and settable properties) and comes back on a new GameObject, as does each component it refers to.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

public static class ES3
{
    static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

    static string FilePath => Path.Combine(Application.persistentDataPath, "SaveFile.es3");

    /// <summary>Writes the value under its key, keeping the file's other keys.</summary>
    public static void Save<T>(string key, T value)
    {
        var root = File.Exists(FilePath) ? JsonNode.Parse(File.ReadAllText(FilePath)).AsObject() : new JsonObject();
        root[key] = Write(value);
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(FilePath, root.ToJsonString());
    }

    /// <summary>Reads the value of a key; throws when the file or the key is missing.</summary>
    public static T Load<T>(string key)
    {
        if (!File.Exists(FilePath))
        {
            throw new FileNotFoundException("File \"" + FilePath + "\" could not be found.");
        }
        if (!JsonNode.Parse(File.ReadAllText(FilePath)).AsObject().TryGetPropertyValue(key, out var node))
        {
            throw new KeyNotFoundException("Key \"" + key + "\" was not found in file \"SaveFile.es3\".");
        }
        return (T)Read(node, typeof(T));
    }

    static JsonNode Write(object value)
    {
        switch (value)
        {
            case null:
                return null;
            case Component c:
                var o = new JsonObject();
                foreach (var m in Members(c.GetType()))
                {
                    o[m.Name] = Write(m is FieldInfo f ? f.GetValue(c) : ((PropertyInfo)m).GetValue(c));
                }
                return o;
            case string _:
                return JsonValue.Create((string)value);
            case IEnumerable e:
                var a = new JsonArray();
                foreach (var x in e)
                {
                    a.Add(Write(x));
                }
                return a;
            default:
                return JsonSerializer.SerializeToNode(value, value.GetType(), Options);
        }
    }

    static object Read(JsonNode node, Type type)
    {
        if (node == null)
        {
            return null;
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            var c = new GameObject(type.Name).AddComponent(type);
            foreach (var m in Members(type))
            {
                if (node.AsObject().TryGetPropertyValue(m.Name, out var v))
                {
                    if (m is FieldInfo f)
                    {
                        f.SetValue(c, Read(v, f.FieldType));
                    }
                    else
                    {
                        ((PropertyInfo)m).SetValue(c, Read(v, ((PropertyInfo)m).PropertyType));
                    }
                }
            }
            return c;
        }
        if (type.IsArray)
        {
            var items = node.AsArray();
            var array = Array.CreateInstance(type.GetElementType(), items.Count);
            for (int i = 0; i < items.Count; i++)
            {
                array.SetValue(Read(items[i], type.GetElementType()), i);
            }
            return array;
        }
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
        {
            var list = (IList)Activator.CreateInstance(type);
            foreach (var item in node.AsArray())
            {
                list.Add(Read(item, type.GetGenericArguments()[0]));
            }
            return list;
        }
        return node.Deserialize(type, Options);
    }

    // The component's own public fields and settable properties, not the engine's.
    static IEnumerable<MemberInfo> Members(Type type)
    {
        var engine = new[] { typeof(UnityEngine.Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };
        // Only public fields and settable properties are collected, so private fields marked
        // SerializeField are neither saved nor loaded here, unlike Easy Save, which stores them as
        // Unity's serializer does.
        return type.GetFields(BindingFlags.Instance | BindingFlags.Public).Cast<MemberInfo>()
            .Concat(type.GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(p => p.CanWrite && p.GetIndexParameters().Length == 0))
            .Where(m => !engine.Contains(m.DeclaringType));
    }
}
