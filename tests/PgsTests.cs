// The pgs button (layout from its save string, drawing, hover, start effects, fade-out,
// editor layout), the slider_text_s panel and the resolution slider with its label.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PgsTests : EngineTest
{
    /// <summary>
    /// image1 is drawn at rest, image2 on hover and image3 while held.
    /// </summary>
    static readonly Texture2D Image1 = new Texture2D(1, 1), Image2 = new Texture2D(1, 1), Image3 = new Texture2D(1, 1);

    // 27 '*'-ended fields in the order z_load_from_string reads them.
    static string Save(float w = 300, float h = 100, float ox = 0, float oy = 0, string anchor = "MiddleCenter",
        bool effects = false, bool byOffset = true, float maskX = 1) =>
        $"{w}*{h}*{ox}*{oy}*{anchor}*1*0.5*0.25*1*30*UpperLeft*3*4*0*0.1*0.2*0.5*{effects}*{effects}*{effects}*{effects}*False*{byOffset}*{maskX}*1*5*6*";

    static pgs Pgs(string save = "", string name = "button")
    {
        var pgs = new GameObject(name).AddComponent<pgs>();
        pgs.ImageSettings.image1 = Image1;
        pgs.ImageSettings.image2 = Image2;
        pgs.ImageSettings.image3 = Image3;
        // Label text begins with one_string, so the name comes first and each line of the text
        // array follows, ending in a newline.
        pgs.TextSettings.one_string = name;
        pgs.save_string = save;
        return pgs;
    }

    static void InCommaLocale(Action act)
    {
        var culture = System.Globalization.CultureInfo.CurrentCulture;
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        // The old culture is restored even if act throws.
        try { act(); }
        finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
    }

    /// <summary>
    /// Fails unless exactly one textured draw call was made this frame.
    /// </summary>
    static GUIDrawn Image() => GUI.drawn.Single(d => d.texture != null);
    /// <summary>
    /// Each coordinate is compared to two decimal places.
    /// </summary>
    static void AssertRect(float x, float y, float w, float h, Rect r)
    {
        Assert.Equal(x, r.x, 2); Assert.Equal(y, r.y, 2); Assert.Equal(w, r.width, 2); Assert.Equal(h, r.height, 2);
    }

    [Fact]
    public void A_button_takes_its_layout_and_text_style_from_its_save_string_and_draws_image_and_shadowed_label()
    {
        var pgs = Pgs(Save(), "PLAY");
        pgs.TextSettings.text = new[] { "line1", "line2" };
        // The layout was saved with dot decimals; a player whose locale writes commas reads it alike.
        InCommaLocale(() => Engine.Frames(5));
        // At the default 720 height a 300x100 layout is scaled by 0.9 to 270x90. Centred, that
        // gives x 640 - 135 = 505 and y 360 - 45 = 315.
        AssertRect(505, 315, 270, 90, Image().rect);
        Assert.Same(Image1, Image().texture);
        var labels = GUI.drawn.Where(d => d.text != null).ToList();
        Assert.Equal(2, labels.Count);
        Assert.All(labels, l => Assert.Equal("PLAYline1\nline2\n", l.text));
        // The shadow label is drawn first, under the base label.
        Assert.Same(pgs.font_shadow, labels[0].style);
        Assert.Same(pgs.font_base, labels[1].style);
        Assert.Equal(30, pgs.font_base.fontSize);
        Assert.Equal(TextAnchor.UpperLeft, pgs.font_base.alignment);
        Assert.Equal(0.25f, pgs.font_base.normal.textColor.b);
        Assert.Equal(0.2f, pgs.font_shadow.normal.textColor.b);
        // The shadow's offset (8, 10) is the base offset (3, 4) plus the trailing (5, 6).
        Assert.Equal(new Vector2(3, 4), (Vector2)pgs.font_base.contentOffset);
        Assert.Equal(new Vector2(8, 10), (Vector2)pgs.font_shadow.contentOffset);
    }

    [Theory]
    [InlineData("UpperLeft", 9, 18)]
    [InlineData("UpperCenter", 514, 18)]
    [InlineData("UpperRight", 1289, 18)]
    [InlineData("MiddleLeft", 9, 333)]
    [InlineData("MiddleCenter", 514, 333)]
    [InlineData("MiddleRight", 1289, 333)]
    [InlineData("LowerLeft", 9, 738)]
    [InlineData("LowerCenter", 514, 738)]
    [InlineData("LowerRight", 1289, 738)]
    public void Each_anchor_places_the_button_from_its_side_of_the_screen(string anchor, float x, float y)
    {
        // The offsets 10 and 20 are scaled by 0.9 to 9 and 18 and applied from the chosen side.
        // For MiddleCenter that gives 505 + 9 and 315 + 18.
        Pgs(Save(ox: 10, oy: 20, anchor: anchor));
        Engine.Frames(5);
        AssertRect(x, y, 270, 90, Image().rect);
    }

    [Fact]
    public void Size_follows_screen_height_the_aspect_factor_and_the_stacking_numbers()
    {
        // At a height of 800 the scale factor is 1, so the layout's 300x100 is used unchanged.
        Screen.SetResolution(1280, 800, false);
        var pgs = Pgs(Save(ox: 10));
        pgs.ImageSettings.vertical_number = 1;
        pgs.ImageSettings.horizontal_number = -1;
        Engine.Frames(10);
        // This stacked button has still drawn nothing after 10 steps.
        Assert.Empty(GUI.drawn);
        Engine.Frame();
        // The centre x is 640 - 150 = 490, plus the offset of 10, minus one width (300) for
        // horizontal -1. The y is 400 - 50 = 350, plus one height (100) for vertical 1.
        AssertRect(490 + 10 - 300, 350 + 100, 300, 100, Image().rect);

        Engine.Reset();
        pgs = Pgs(Save(ox: 10));
        pgs.ImageSettings.scale_4x3 = true;
        Engine.Frames(5);
        // scale_4x3 multiplies the size and the offset by the aspect 1280/720 times 0.55, about
        // 0.978.
        float k = 1280f / 720 * 0.55f;
        AssertRect(640 - 135 * k + 9 * k, 360 - 45 * k, 270 * k, 90 * k, Image().rect);
    }

    [Fact]
    public void It_draws_only_once_its_intro_has_run_five_steps_and_never_while_hidden()
    {
        var pgs = Pgs();
        Engine.Frames(4);
        Assert.Empty(GUI.drawn);
        Engine.Frame();
        // The three draws are the image, the shadow label and the base label.
        Assert.Equal(3, GUI.drawn.Count);
        pgs.hide = 1;
        Engine.Frame();
        Assert.Empty(GUI.drawn);
    }

    [Fact]
    public void Hovered_it_grows_to_image2_held_to_image3_and_the_mask_narrows_what_counts_as_over_it()
    {
        Pgs(Save(maskX: 0.5f));
        MouseAt(640, 360);
        Engine.Frames(5);
        Assert.Same(Image2, Image().texture);
        // The image's draw matrix scales it by 1.05 on hover and by 1.1 while held.
        Assert.Equal(1.05f, Image().matrix.m00, 4);
        Input.SetMouseButton(0, true);
        Engine.Frame();
        Assert.Same(Image3, Image().texture);
        Assert.Equal(1.1f, Image().matrix.m00, 4);
        // 100 px off centre is inside the 135 px half width, outside half of it.
        MouseAt(740, 360);
        Engine.Frame();
        Assert.Same(Image1, Image().texture);
        Assert.Equal(1f, Image().matrix.m00, 4);
    }

    [Fact]
    public void The_start_effects_ease_to_rest()
    {
        // All four effect flags in the save string are set.
        Pgs(Save(effects: true));
        Engine.Frames(5);
        var first = Image();
        // The button starts low on the screen, rotated and nearly transparent.
        Assert.True(first.rect.y > 700);
        Assert.True(Math.Abs(first.matrix.m01) > 0.01f);
        Assert.True(first.color.a < 0.2f);
        Engine.Frames(300);
        var rest = Image();
        AssertRect(505, 315, 270, 90, rest.rect);
        Assert.Equal(0f, rest.matrix.m01, 4);
        Assert.Equal(1f, rest.matrix.m00, 4);
        Assert.True(rest.color.a >= 1f);
    }

    [Theory]
    [InlineData(1, 0, 0)]
    [InlineData(2, -20, 0)]
    [InlineData(3, 20, 0)]
    [InlineData(4, 0, -20)]
    [InlineData(5, 0, 20)]
    public void Anim_destroy_fades_the_button_out_sliding_it_and_destroys_it(int how, float dx, float dy)
    {
        var pgs = Pgs();
        Engine.Frames(5);
        pgs.anim_destroy(how);
        Engine.Frames(2);
        // Each slide direction moves the button 20 px per step, so two steps shift it 40. Style 1
        // fades it in place.
        AssertRect(505 + 2 * dx, 315 + 2 * dy, 270, 90, Image().rect);
        Assert.Equal(0.9f, Image().color.a, 3);
        Engine.Frames(15);
        // The button is still present 17 steps after the call and gone 10 steps later.
        Assert.NotNull(GameObject.Find("button"));
        Engine.Frames(10);
        Assert.Null(GameObject.Find("button"));
    }

    [Fact]
    public void In_the_editor_the_right_button_moves_it_the_middle_button_sizes_it_and_the_rebuilt_string_restores_both()
    {
        Screen.SetResolution(1280, 800, false);
        // Editing only happens with the editor platform set.
        Application.platform = RuntimePlatform.WindowsEditor;
        var pgs = Pgs(Save(effects: false));
        Engine.Frames(5);
        MouseAt(700, 380);
        Input.SetMouseButton(1, true);
        Engine.Frame();
        MouseAt(100, 700);
        Engine.Frames(2);
        // Mouse y counts from the bottom, so 700 is GUI y 100 at a height of 800. The right-button
        // drag centres the 300x100 image on the pointer.
        AssertRect(100 - 150, 100 - 50, 300, 100, Image().rect);
        Input.SetMouseButton(1, false);
        Engine.Frame();
        MouseAt(100, 720);
        Input.SetMouseButton(2, true);
        Engine.Frame();
        Input.SetMouseButton(2, false);
        Engine.Frame();
        var moved = Image().rect;
        Assert.Equal(150, moved.width, 2);
        // A middle-button press and release at the new pointer resizes it to 150x30.
        Assert.Equal(30, moved.height, 2);

        // A second button built from the rebuilt save string must land on the same rect. The mouse
        // is moved to a corner so that neither button is hovered.
        var copy = Pgs(pgs.save_string, "copy");
        MouseAt(1200, 10);
        Engine.Frames(6);
        // The copy's image is the textured draw that is not the first one.
        AssertRect(moved.x, moved.y, moved.width, moved.height, GUI.drawn.Single(d => d.texture != null && d != GUI.drawn.First(e => e.texture != null)).rect);
        Assert.Equal(pgs.save_string, copy.save_string);
        Assert.Equal(27, copy.save_string.Count(c => c == '*'));
        // An editor with a comma locale still writes dot decimals.
        InCommaLocale(() => Engine.Frame());
        Assert.Contains("*1*0.5*0.25*1*", pgs.save_string);
    }

    [Fact]
    public void Editing_is_refused_with_a_printed_line_while_stacking_numbers_are_set()
    {
        Application.platform = RuntimePlatform.WindowsEditor;
        var pgs = Pgs();
        // With a stacking number set, edit presses are refused.
        pgs.ImageSettings.horizontal_number = 1;
        Engine.Frames(5);
        var before = Image().rect;
        string printed = Printed(() =>
        {
            MouseAt(640 + 270, 360);
            Input.SetMouseButton(2, true);
            Engine.Frame();
            MouseAt(700, 300);
            Engine.Frame();
        });
        Assert.Contains("Edit not allowed! Used horizontal or Vertical ImageSettings.offset.", printed);
        AssertRect(before.x, before.y, before.width, before.height, Image().rect);
    }

    [Fact]
    public void A_slider_text_panel_lays_out_hovers_and_prints_its_press()
    {
        var panel = new GameObject("panel").AddComponent<slider_text_s>();
        panel.image1 = Image1;
        panel.image2 = Image2;
        panel.screen_side = TextAnchor.LowerRight;
        Engine.Frames(2);
        // LowerRight puts the 270x90 panel in the corner: 1280 - 270 = 1010 and 720 - 90 = 630.
        AssertRect(1010, 630, 270, 90, Image().rect);
        Assert.Same(Image1, Image().texture);
        // A press at mouse y 50 is GUI y 670, inside the panel. The printed line is "press "
        // followed by the object's name.
        string printed = Printed(() => Click(1100, 50));
        Assert.Same(Image2, Image().texture);
        Assert.Equal(1.1f, Image().matrix.m00, 4);
        Assert.Equal("press panel" + Environment.NewLine, printed);
    }

    static resolution_slider_s Slider(bool vertical)
    {
        var slider = new GameObject("resolution_slider").AddComponent<resolution_slider_s>();
        slider.vertical = vertical;
        slider.y_koeff = 0.5f;
        slider.width_koeff = 0.5f;
        slider.height_koeff = 0.1f;
        return slider;
    }

    [Fact]
    public void Dragging_the_resolution_slider_moves_its_thumb_and_saves_the_fraction()
    {
        // Track: x 460 to 820, y 360 to 432 (GUI, from the top); thumb 46.8 wide.
        var slider = Slider(false);
        Engine.Frames(2);
        // A mouse y of 324 is GUI y 396, inside the track's 360 to 432.
        MouseAt(600, 720 - 396);
        Input.SetMouseButton(0, true);
        Engine.Frame();
        Assert.Equal(0.37f, PlayerPrefs.GetFloat("resolution"));
        // A pointer far past the right end clamps the value to 1.
        MouseAt(2000, 0);
        Engine.Frame();
        Assert.Equal(1f, PlayerPrefs.GetFloat("resolution"));
        Input.SetMouseButton(0, false);
        Engine.Frame();
        // After release, moving the mouse does not change the value. The thumb rests at the right
        // end, one thumb width before 820.
        MouseAt(500, 324);
        Engine.Frame();
        Assert.Equal(1f, slider.value);
        var thumb = GUI.drawn.Last();
        Assert.Equal(820 - 46.8f, thumb.rect.x, 2);

        Engine.LoadLevel("options");
        // A new slider in a reloaded level starts from the saved fraction.
        slider = Slider(false);
        Engine.Frame();
        Assert.Equal(1f, slider.value);
    }

    [Fact]
    public void A_vertical_slider_runs_top_to_bottom_and_is_zero_at_the_top()
    {
        // Track: x 640 to 768, y 360 to 720; thumb 46.8 high.
        var slider = Slider(true);
        PlayerPrefs.SetFloat("resolution", 0.5f);
        Engine.Frames(2);
        Assert.Equal(0.5f, slider.value);
        // A mouse y of 320 is GUI y 400, inside the track.
        MouseAt(700, 720 - 400);
        Input.SetMouseButton(0, true);
        Engine.Frame();
        // Dragging to mouse y 719, above the track's top, clamps the value to 0 and puts the thumb
        // at the top, at y 360.
        MouseAt(700, 719);
        Engine.Frame();
        Assert.Equal(0f, PlayerPrefs.GetFloat("resolution"));
        Assert.Equal(360f, GUI.drawn.Last().rect.y, 2);
    }

    [Fact]
    public void The_resolution_label_reads_the_slider()
    {
        PlayerPrefs.SetFloat("resolution", 0.5f);
        Slider(false);
        var label = new GameObject("resolution_text").AddComponent<resolution_text_s>();
        Engine.Frames(3);
        // The label shows the resolution derived from the saved fraction of 0.5.
        Assert.Contains("Resolution:1280x800", Labels());
    }
}
