// Stand-in for the Unity engine's JsonUtility, handed on to System.Text.Json with the engine's
// rules: public fields only, [NonSerialized] and engine object references skipped, and
// FromJsonOverwrite setting only the fields present in the text.
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object p_object)
        {
            return Write(p_object).ToJsonString();
        }

        public static void FromJsonOverwrite(string p_json, object p_object)
        {
            Overwrite(JsonNode.Parse(p_json).AsObject(), p_object);
        }

        static bool Serialized(FieldInfo p_field)
        {
            return !p_field.IsNotSerialized && !typeof(Object).IsAssignableFrom(p_field.FieldType);
        }

        static JsonNode Write(object p_value)
        {
            // This stub writes null as JSON null; Unity writes a null string as "" and a null
            // serializable class field as an object of default values.
            if (p_value == null || p_value is string || p_value.GetType().IsPrimitive || p_value.GetType().IsEnum)
            {
                return JsonSerializer.SerializeToNode(p_value);
            }
            if (p_value is IList list)
            {
                JsonArray array = new JsonArray();
                foreach (object item in list)
                {
                    array.Add(Write(item));
                }
                return array;
            }
            JsonObject json = new JsonObject();
            // Unity's JsonUtility, unlike this stub, also writes private fields marked
            // [SerializeField] and skips fields whose class lacks [Serializable].
            foreach (FieldInfo f in p_value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (Serialized(f))
                {
                    json[f.Name] = Write(f.GetValue(p_value));
                }
            }
            return json;
        }

        static void Overwrite(JsonObject p_json, object p_object)
        {
            foreach (FieldInfo f in p_object.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                JsonNode node;
                if (Serialized(f) && p_json.TryGetPropertyValue(f.Name, out node))
                {
                    f.SetValue(p_object, Read(node, f.FieldType));
                }
            }
        }

        static object Read(JsonNode p_node, Type p_type)
        {
            if (p_node is JsonArray array)
            {
                IList list = (IList)Activator.CreateInstance(p_type);
                foreach (JsonNode item in array)
                {
                    list.Add(Read(item, p_type.GetGenericArguments()[0]));
                }
                return list;
            }
            if (p_node is JsonObject json)
            {
                // Classes without a parameterless constructor are created uninitialized.
                object value = p_type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(p_type) : RuntimeHelpers.GetUninitializedObject(p_type);
                Overwrite(json, value);
                return value;
            }
            return p_node == null ? null : p_node.Deserialize(p_type);
        }
    }
}
