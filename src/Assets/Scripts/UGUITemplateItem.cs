using UnityEngine;
using UnityEngine.UI;

namespace UGUITemplating
{
    /// <summary>
    /// T is the generic type for the parameter we are hoping to pass.
    /// Wraps that in a class specifying if we want to apply this parameter as a class.
    /// For serialization purposes, derived classes must be concrete classes,
    /// because we have `[System.Serializable]` fields that aren't `sealed`.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class Param<T>
    {
        public T    param;
        /// <summary>
        /// Defaults to true, so a new entry overwrites the target value unless unticked. When
        /// false, the component keeps whatever value it already has.
        /// </summary>
        public bool apply = true;
    }

    /// <summary>
    /// The non-generic subclass lets Unity serialize the field and show it in the inspector.
    /// </summary>
    [System.Serializable]
    public class Param_TMProTextAlignmentOptions : Param<TMPro.TextAlignmentOptions>
    {
    }

    [System.Serializable]
    public class Param_Color : Param<Color>
    {
    }

    [System.Serializable]
    public class Param_float : Param<float>
    {
    }

    [System.Serializable]
    public class Param_FontWeights : Param<TMPro.FontWeight>
    {
    }

    [System.Serializable]
    public class Param_FontStyles : Param<TMPro.FontStyles>
    {
    }

    [System.Serializable]
    public class Param_TMP_FontAsset : Param<TMPro.TMP_FontAsset>
    {
    }

    [System.Serializable]
    public class Param_ColorBlock : Param<ColorBlock>
    {
    }

    [System.Serializable]
    public class Param_Sprite : Param<Sprite>
    {
    }

    [System.Serializable]
    public class Param_Material : Param<Material>
    {
    }

    /// <summary>
    /// The UGUI Object that will be used to define how UI objects should be styled and serialized.
    /// It is correct that what is serialized here is _not_ the style, but the object that will be
    /// used to modify styles in the future for additional UI elements.
    /// </summary>
    [CreateAssetMenu(menuName = "UGUI Templating/Style Template", order = 10)]
    public class StyleItem : ScriptableObject
    {
        /// <summary>
        /// Configuration for the text field. These parameters are passed through to the referenced element
        /// based on the index in a list of serialized UGUITemplateItems that contains a textField element
        /// </summary>
        [System.Serializable]
        public class TextStyle
        {
            public string                    name;
            public Param_TMP_FontAsset       font;
            public Param_FontStyles          fontStyle;
            public Param_float               textSize;
            public Param_Color               textColor;
            public Param_TMProTextAlignmentOptions textAlignment;

            public void ApplyStyle(TMPro.TMP_Text component)
            {
                if (font.apply)
                {
                    component.font = font.param;
                }

                if (fontStyle.apply)
                {
                    component.fontStyle = fontStyle.param;
                }

                if (textSize.apply)
                {
                    component.fontSize = textSize.param;
                }

                if (textColor.apply)
                {
                    component.color = textColor.param;
                }

                if (textAlignment.apply)
                {
                    component.alignment = textAlignment.param;
                }
            }
        }

        /// <summary>
        /// Configuration for the button. These parameters are passed through to the referenced element.
        /// based on the index in a list of serialized UGUITemplateItems that contains a button element
        /// </summary>
        [System.Serializable]
        public class ButtonStyle
        {
            public string        name;
            public Param_ColorBlock buttonColors;

            public void ApplyStyle(Selectable component)
            {
                if (buttonColors.apply)
                {
                    // ColorBlock is a struct, so the whole block is replaced, including fade
                    // duration and color multiplier, not just the tint colors.
                    component.colors = buttonColors.param;
                }
            }
        }

        [System.Serializable]
        public class ImageStyle
        {
            public string        name;
            public Param_Color   imageColor;
            public Param_Sprite  imageSprite;

            public void ApplyStyle(Image component)
            {
                if(imageColor.apply)
                {
                    component.color = imageColor.param;
                }
                if(imageSprite.apply)
                {
                    // With apply set, a null sprite clears the image's sprite.
                    component.sprite = imageSprite.param;
                }
            }
        }

        [System.Serializable]
        public class MeshRendererStyle
        {
            public string name;
            public Param_Material material;

            public void ApplyStyle(MeshRenderer component)
            {
                if(material.apply)
                {
                    // Assigns the shared material rather than creating a per-renderer instance, so
                    // every renderer using this material asset sees the change.
                    component.sharedMaterial = material.param;
                }
            }
        }

        public TextStyle[]         texts;
        public ButtonStyle[]       buttons;
        public ImageStyle[]        images;
        public MeshRendererStyle[] meshRenderers;

        public void ApplyStyle(UGUITemplateItem templateItem)
        {
            // Styles pair with components by index only, and each loop runs to the shorter array.
            // With 3 text fields and 2 text styles, fields 0 and 1 are styled and field 2 keeps
            // its current settings; extra styles are ignored.
            for (int i = 0; i < Mathf.Min(templateItem.textFields.Length, texts.Length); i++)
            {
                // Empty slots in the component arrays are skipped, so a gap does not shift later
                // styles onto the wrong component.
                if (templateItem.textFields[i] != null)
                {
                    texts[i].ApplyStyle(templateItem.textFields[i]);
                }
            }

            for (int i = 0; i < Mathf.Min(templateItem.buttons.Length, buttons.Length); i++)
            {
                if (templateItem.buttons[i] != null)
                {
                    buttons[i].ApplyStyle(templateItem.buttons[i]);
                }
            }

            for (int i = 0; i < Mathf.Min(templateItem.images.Length, images.Length); i++)
            {
                if (templateItem.images[i] != null)
                {
                    images[i].ApplyStyle(templateItem.images[i]);
                }
            }

            for (int i = 0; i < Mathf.Min(templateItem.meshRenderers.Length, meshRenderers.Length); i++)
            {
                if (templateItem.meshRenderers[i] != null)
                {
                    meshRenderers[i].ApplyStyle(templateItem.meshRenderers[i]);
                }
            }
        }
    }

    /// <summary>
    /// This will be the object used to style a custom button item
    /// </summary>
    [ExecuteInEditMode]
    public class UGUITemplateItem : MonoBehaviour
    {
        public TMPro.TMP_Text[]      textFields;
        public Selectable[]          buttons;
        public Image[]               images;
        public MeshRenderer[]        meshRenderers;
        [SerializeField]
        StyleItem styleTemplate;

        public StyleItem StyleTemplate { get { return styleTemplate; } }

        /// <summary>
        /// Lets the style be reapplied from the inspector's context menu without entering play
        /// mode.
        /// </summary>
        [ContextMenu("Update Style from template")]
        public void UpdateStyle()
        {
            // Without an assigned template this does nothing, and the components stay as they are.
            if (styleTemplate != null)
            {
                styleTemplate.ApplyStyle(this);
            }
        }

        protected void OnEnable()
        {
        }

        protected void OnValidate()
        {
            // Runs in the editor whenever the component is loaded or edited. The root object is
            // passed as the log context, so clicking the message highlights that hierarchy.
            Debug.Log("[UGUITemplateItem]: UGUITemplate items are obsolete after nested prefabs and are being removed. This instance here is still live", gameObject.transform.root?.gameObject);
        }
    }
}
