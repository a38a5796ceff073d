// The start: does the Unity editor's part for UGUITemplateItem.cs, on the stand-in of stubs/.
using System;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using TMPro;
using UGUITemplating;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// IncludeFields lets fields bind as well as properties, and the enum converter reads enum
    /// values written by name, such as "Bold" or "Center".
    /// </summary>
    static readonly JsonSerializerOptions serializer = new JsonSerializerOptions { IncludeFields = true, Converters = { new JsonStringEnumConverter() } };

    /// <summary>
    /// Loads a Style Template asset from its serialized fields, as Unity's serializer does.
    /// </summary>
    public static StyleItem Load(string json)
    {
        return JsonSerializer.Deserialize<StyleItem>(json, serializer);
    }

    /// <summary>
    /// Adds a UGUITemplateItem under a parent with two text fields, a button, an image and a mesh renderer,
    /// and puts the template into its serialized field, as the editor does.
    /// </summary>
    public static UGUITemplateItem Build(StyleItem template)
    {
        var gameObject = new GameObject("Item");
        // The parent is set before the item is added, because adding a component runs its OnEnable
        // and OnValidate at once, so anything they read from the transform must already be in
        // place.
        gameObject.transform.parent = new GameObject("Canvas").transform;
        var item = gameObject.AddComponent<UGUITemplateItem>();
        item.textFields    = new[] { gameObject.AddComponent<TMP_Text>(), gameObject.AddComponent<TMP_Text>() };
        item.buttons       = new[] { gameObject.AddComponent<Selectable>() };
        item.images        = new[] { gameObject.AddComponent<Image>() };
        item.meshRenderers = new[] { gameObject.AddComponent<MeshRenderer>() };
        // The field is non-public, so it is set by reflection; if it is renamed, GetField returns
        // null and SetValue throws a NullReferenceException.
        typeof(UGUITemplateItem).GetField("styleTemplate", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(item, template);
        return item;
    }

    public static void Main(string[] args)
    {
        // With no argument, the template stays null and UpdateStyle leaves every component as it
        // was added.
        var item = Build(args.Length > 0 ? Load(File.ReadAllText(args[0])) : null);
        item.UpdateStyle();
        foreach (var text in item.textFields)
        {
            Console.WriteLine($"text: font {text.font?.name ?? "none"}, style {text.fontStyle}, size {text.fontSize}, colour {text.color}, alignment {text.alignment}");
        }
        Console.WriteLine($"button: colours {item.buttons[0].colors}");
        Console.WriteLine($"image: colour {item.images[0].color}, sprite {item.images[0].sprite?.name ?? "none"}");
        Console.WriteLine($"mesh renderer: material {item.meshRenderers[0].sharedMaterial?.name ?? "none"}");
    }
}
