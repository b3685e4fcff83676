// Stand-in for the Unity engine (not on these machines): the host's part of loading an asset.
// JsonUtility.FromJsonOverwrite sets the serialized fields that the JSON names, and every object that the
// serializer creates (CreateInstance too) gets Unity's fill: a serialized field left null becomes an empty list
// or array, or a new instance of its [Serializable] class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        /// <summary>
        /// Malformed JSON makes JsonDocument.Parse throw a JsonException here, whereas Unity
        /// reports a JSON parse error as an ArgumentException.
        /// </summary>
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using JsonDocument document = JsonDocument.Parse(json);
            Serializer.Overwrite(objectToOverwrite, document.RootElement);
        }
    }

    internal static class Serializer
    {
        // Unity stops filling nested classes at this depth.
        private const int MaxDepth = 10;

        // Public or [SerializeField] fields that are not static, const or readonly, of a serializable type.
        public static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType) && !IsEngineObject(t); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsInitOnly && (field.IsPublic || field.IsDefined(typeof(SerializeField))) && IsSerializable(field.FieldType))
                    {
                        yield return field;
                    }
                }
            }
        }

        // Object, ScriptableObject, Component...: the engine's own fields are not in the JSON.
        private static bool IsEngineObject(Type type) => type.Assembly == typeof(Object).Assembly && typeof(Object).IsAssignableFrom(type);

        private static bool IsSerializable(Type type)
        {
            if (type.IsArray)
            {
                return type.GetArrayRank() == 1 && IsSerializableElement(type.GetElementType());
            }
            if (type.IsGenericType)
            {
                return type.GetGenericTypeDefinition() == typeof(List<>) && IsSerializableElement(type.GetGenericArguments()[0]);
            }
            return IsSerializableElement(type);
        }

        private static bool IsSerializableElement(Type type)
        {
            if (type.IsArray || type.IsGenericType || type.IsAbstract && !type.IsSealed)
            {
                return false;
            }
            // Any struct other than decimal passes here, even without [Serializable], whereas
            // Unity serializes a custom struct only when it carries that attribute.
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type.IsValueType && type != typeof(decimal)
                || typeof(Object).IsAssignableFrom(type) || type.IsClass && type.IsDefined(typeof(SerializableAttribute), false);
        }

        private static bool IsFilledClass(Type type) => type.IsClass && type != typeof(string) && !typeof(Object).IsAssignableFrom(type);

        public static void Fill(object target, int depth = 0)
        {
            if (depth > MaxDepth)
            {
                return;
            }
            foreach (FieldInfo field in SerializedFields(target.GetType()))
            {
                object value = field.GetValue(target);
                Type type = field.FieldType;
                if (value == null && (type.IsArray || type.IsGenericType))
                {
                    field.SetValue(target, type.IsArray ? Array.CreateInstance(type.GetElementType(), 0) : Activator.CreateInstance(type));
                }
                else if (value == null && IsFilledClass(type) && depth < MaxDepth)
                {
                    field.SetValue(target, Create(type, depth + 1));
                }
                else if (value != null && (IsFilledClass(type) || type.IsValueType && !type.IsPrimitive && !type.IsEnum))
                {
                    Fill(value, depth + 1);
                    field.SetValue(target, value);
                }
            }
        }

        private static object Create(Type type, int depth)
        {
            object instance;
            if (type.IsValueType)
            {
                instance = Activator.CreateInstance(type);
            }
            else
            {
                ConstructorInfo constructor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
                instance = constructor != null ? constructor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
            }
            Fill(instance, depth);
            return instance;
        }

        public static void Overwrite(object target, JsonElement json)
        {
            if (json.ValueKind != JsonValueKind.Object)
            {
                throw new ArgumentException($"JSON for {target.GetType().Name} must be an object");
            }
            List<FieldInfo> fields = SerializedFields(target.GetType()).ToList();
            foreach (JsonProperty property in json.EnumerateObject())
            {
                FieldInfo field = fields.FirstOrDefault(f => f.Name == property.Name);
                if (field != null)
                {
                    field.SetValue(target, Read(property.Value, field.FieldType, field.GetValue(target)));
                }
            }
        }

        private static object Read(JsonElement json, Type type, object existing)
        {
            if (typeof(Object).IsAssignableFrom(type))
            {
                if (json.ValueKind == JsonValueKind.Null)
                {
                    return null;
                }
                int id = json.GetProperty("instanceID").GetInt32();
                Object found = id == 0 ? null : Object.FindByInstanceID(id);
                if (id != 0 && found == null)
                {
                    throw new ArgumentException($"No object has the instance ID {id}");
                }
                return found;
            }
            if (type == typeof(string))
            {
                return json.GetString();
            }
            if (type == typeof(bool))
            {
                return json.GetBoolean();
            }
            if (type.IsEnum)
            {
                return Enum.ToObject(type, json.GetInt64());
            }
            if (type.IsPrimitive)
            {
                return Convert.ChangeType(json.GetDouble(), type);
            }
            if (type.IsArray || type.IsGenericType)
            {
                Type elementType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elementType));
                foreach (JsonElement item in json.EnumerateArray())
                {
                    list.Add(Read(item, elementType, null));
                }
                if (!type.IsArray)
                {
                    return list;
                }
                Array array = Array.CreateInstance(elementType, list.Count);
                list.CopyTo(array, 0);
                return array;
            }
            object target = existing ?? Create(type, 1);
            Overwrite(target, json);
            return target;
        }
    }
}
