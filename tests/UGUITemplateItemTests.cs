/*
 * Exercises the template item through Program's Load and Build, so each test gets a fresh item
 * whose stub components start at their default values. The tests run UpdateStyle and read the
 * component fields back to check four things: that each style reaches the component at its own
 * index, that adding the item logs a warning, and that a missing template, styles turned off with
 * apply false, or null slots leave the fields untouched.
 */
using System;
using System.IO;
using TMPro;
using UGUITemplating;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives UGUITemplateItem.cs as the start joins it: a template loaded from its serialized fields,
/// an item built by the editor's part, and the context-menu command "Update Style from template".
/// </summary>
public class UGUITemplateItemTests
{
    /// <summary>
    /// Colour channels that are left out deserialize as 0, so "r": 1, "a": 1 gives Color(1, 0, 0,
    /// 1). The enum values are written as names, which Program's JsonStringEnumConverter reads.
    /// </summary>
    const string Template = """
        {
          "texts": [{ "font": { "param": { "name": "Font" } }, "fontStyle": { "param": "Bold" }, "textSize": { "param": 20 },
                      "textColor": { "param": { "r": 1, "a": 1 } }, "textAlignment": { "param": "Center" } }],
          "buttons": [{ "buttonColors": { "param": { "normalColor": { "b": 1, "a": 1 } } } }],
          "images": [{ "imageColor": { "param": { "g": 1, "a": 1 } }, "imageSprite": { "param": { "name": "Sprite" } } }],
          "meshRenderers": [{ "material": { "param": { "name": "Material" } } }]
        }
        """;

    static void AssertUnstyled(UGUITemplateItem item, int index)
    {
        var text = item.textFields[index];
        // Comparing the tuple to default means a null font, FontStyles.Normal, size 0, a colour of
        // all zeros and Left alignment, which is exactly how Build leaves a fresh component.
        Assert.Equal(default, (text.font, text.fontStyle, text.fontSize, text.color, text.alignment));
        Assert.Equal(default, (item.buttons[index].colors, item.images[index].color, item.images[index].sprite, item.meshRenderers[index].sharedMaterial));
    }

    [Fact]
    public void UpdateStyleAppliesEachStyleToItsComponent()
    {
        var item = Program.Build(Program.Load(Template));
        item.UpdateStyle();

        var text = item.textFields[0];
        Assert.Equal(("Font", FontStyles.Bold, 20f, new Color(1, 0, 0, 1), TextAlignmentOptions.Center), (text.font.name, text.fontStyle, text.fontSize, text.color, text.alignment));
        Assert.Equal((new Color(0, 0, 1, 1), new Color(0, 1, 0, 1), "Sprite", "Material"), (item.buttons[0].colors.normalColor, item.images[0].color, item.images[0].sprite.name, item.meshRenderers[0].sharedMaterial.name));
    }

    [Fact]
    public void AddingTheItemWarnsThatItIsObsoleteWithItsRootAsContext()
    {
        var output = new StringWriter();
        // The stub's Debug.Log writes to Console, so redirecting Console's output captures the
        // warning. Calling Build is enough to trigger it, because AddComponent sends OnEnable and
        // OnValidate.
        Console.SetOut(output);
        Program.Build(null);

        // "Canvas" is the name Build gives the parent GameObject, so the logged context is the
        // root and not the item's own GameObject.
        Assert.Contains("UGUITemplate items are obsolete after nested prefabs and are being removed. This instance here is still live (context: Canvas)", output.ToString());
    }

    [Fact]
    public void StylingLeavesComponentsAsTheyWereWithoutATemplateOrForParamsNotApplied()
    {
        var withoutTemplate = Program.Build(null);
        withoutTemplate.UpdateStyle();
        AssertUnstyled(withoutTemplate, 0);

        // Replace inserts "apply": false in front of every "param" key, so every field of every
        // style is switched off.
        var notApplied = Program.Build(Program.Load(Template.Replace("\"param\"", "\"apply\": false, \"param\"")));
        notApplied.UpdateStyle();
        AssertUnstyled(notApplied, 0);
    }

    [Fact]
    public void StylesPairWithComponentsByIndexUpToTheShorterListSkippingNullSlots()
    {
        // The template holds one style per list. Style 0 lands on the null slot and is skipped,
        // and the real component at index 1 has no style to take.
        var item = Program.Build(Program.Load(Template));
        // more components than styles, the first slot empty: the second component has no style
        item.textFields    = new[] { null, item.textFields[0] };
        item.buttons       = new[] { null, item.buttons[0] };
        item.images        = new[] { null, item.images[0] };
        item.meshRenderers = new[] { null, item.meshRenderers[0] };
        item.UpdateStyle();
        AssertUnstyled(item, 1);

        // more styles than components: no style reaches past the components
        item.textFields    = new TMP_Text[0];
        item.buttons       = new Selectable[0];
        item.images        = new Image[0];
        item.meshRenderers = new MeshRenderer[0];
        item.UpdateStyle();
    }
}
