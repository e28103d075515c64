// The host's part: the item art of the in-game scene (InGame_DataList's inventory and close-up
// sprite lists), a blank sprite for each item the stages hand out, named as the item.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lists the names of the item sprites and makes a fresh sprite for each one. Names is built once
/// from a single space-separated string split into an array. Sprites walks that array in order, so
/// the sprite at index i of any list it returns is named Names[i]. Scenes calls Sprites twice for
/// InGame_DataList, so its inventory and close-up lists hold separate sprite objects that carry the
/// same names.
/// </summary>
public static class Items
{
    /// <summary>
    /// The split is on a single space with empty entries kept. The text must therefore keep exactly
    /// one space between names: two spaces in a row would add an empty name, and a trailing space
    /// would add an empty last one.
    /// </summary>
    public static readonly string[] Names = (
        "c1_hidden_card c1_hidden_key c1_hidden_lever c1_hidden_pandent c2_hidden_battery " +
        "c2_hidden_hammer c2_hidden_key c2_hidden_pendant s10_beaker s10_button s10_can_2 s10_chip " +
        "s10_driver s10_fuse s10_gun_1 s10_gun_2 s10_key s10_key1 s10_key2 s10_keycard1_1 " +
        "s10_keycard1_2 s10_knife s10_lens s10_necklace s10_pandent s10_paper_1 s10_paper_2 " +
        "s10_record s10_solution s10_sprayer_1 s10_sprayer_2 s10_tweezers s10_wood_1 s1_coin s1_egg s1_fish_1 " +
        "s1_fish_2 s1_fish_3 s1_fish_4 s1_fish_5 s1_fish_6 s1_fork s1_friednet s1_key s1_key1 " +
        "s1_key2 s1_key3 s1_pendant1 s1_pendant2 s1_pendant3 s1_powder s1_razor s1_remocon_2 " +
        "s1_spanner_2 s1_sprinkling_1 s1_sprinkling_2 s1_whisk s1_worm s2_Quill_1 s2_Quill_2 " +
        "s2_blueball s2_boskey_1 s2_bucket s2_candle s2_hammer s2_hark s2_helmet s2_machin_key " +
        "s2_nail s2_phone_2 s2_phone_3 s2_pincers s2_puzzle_1hawke s2_puzzle_2snake s2_puzzle_3frog " +
        "s2_puzzle_4worm s2_redball s2_shears s2_sponge s2_usim s2_yellowball s3__key1 s3_battery_2 " +
        "s3_bottle s3_button_1 s3_button_3 s3_button_5 s3_carkey s3_cask_2 s3_cask_3 s3_chain s3_dart s3_gear " +
        "s3_hammer s3_ironball_1 s3_ironball_2 s3_key1 s3_key2 s3_key3 s3_lever_2 s3_lever_3 " +
        "s3_mask s3_oilclean s3_spanner s3_sword s3_ticket_blue s3_ticket_red s3_ticket_yellow " +
        "s4_axe s4_bulb s4_diamond s4_driver_1 s4_driver_2 s4_driver_3 s4_extinguisher s4_glove " +
        "s4_hammer s4_key s4_key_1 s4_key_2 s4_lever s4_pendant_a_3 s4_pendant_b s4_pillar_1 " +
        "s4_pillar_2 s4_porket_2 s4_reagent s4_slab_1 s4_slab_2 s4_slab_3 s4_sword s4_wire_3 s4_wire_4 " +
        "s5_battery_1 s5_battery_2 s5_battery_3 s5_c_battery s5_card s5_coal s5_gem s5_glasses " +
        "s5_key1 s5_key2 s5_knife s5_lever s5_lighter_2 s5_pen_1 s5_pen_2 s5_shovel s5_spanner " +
        "s5_syringe_1 s5_syringe_2 s5_umbrella s6_battery s6_bottle_1 s6_bottle_2 s6_bug s6_driver_3 s6_glass " +
        "s6_key s6_key1 s6_key2 s6_mop_1 s6_mop_2 s6_nipper s6_oil s6_pipe s6_racket_1 s6_racket_2 " +
        "s6_saw s6_saw_3 s6_spanner s6_stet s6_tape s6_usb s7_1_key s7_3_key s7_bookcase_key " +
        "s7_bread_1 s7_bread_2 s7_cow_bone s7_cuckoo s7_cupid s7_dough s7_knife_2 s7_lens s7_lever " +
        "s7_pendant s7_sheese_1 s7_sheese_2 s7_storge_key s7_telescope_1 s7_telescope_2 s7_torch_2 " +
        "s7_wire s8_bead s8_brush_1 s8_coin s8_coolant s8_door_key s8_drill_1 s8_drill_2 s8_driver " +
        "s8_endoscdpe s8_gun s8_hoover s8_idcard s8_jewel s8_key s8_key_a s8_key_ab s8_key_b " +
        "s8_lever s8_nipper s8_spring s8_stick_1 s8_tape s8_tape_1 s9_bamboo_3 s9_bottle_2 " +
        "s9_bottle_3 s9_bow_2 s9_clawbar s9_film s9_hammer_2 s9_key s9_key1 s9_key2 s9_knife " +
        "s9_magnet s9_magnet_2 s9_pipe_3 s9_plant_1 s9_taser_2 s9_totem_1 s9_totem_2 s9_tube_1 s9_tube_2 " +
        "s9_wire").Split(' ');

    /// <summary>
    /// Each call builds a new list of new sprites, so the two lists handed to InGame_DataList never
    /// share a sprite object.
    /// </summary>
    public static List<Sprite> Sprites()
    {
        var list = new List<Sprite>();
        // Order follows Names exactly, so an index taken from either list resolves to the same
        // item name.
        foreach (var name in Names) list.Add(new Sprite(name));
        return list;
    }
}
