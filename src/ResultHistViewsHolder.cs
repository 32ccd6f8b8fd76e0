/*
 * Binds one cell of an OSA grid to the Text labels of its prefab: a draw time label and one
 * hundred result labels. When OSA sets up the holder it calls CollectViews. That method first lets
 * the base cell holder prepare the views root, then resolves each label by its child path. The
 * fields are therefore ready before any item is bound, and they stay in place while the cell is
 * reused.
 */
using UnityEngine;
using UnityEngine.UI;
using Com.TheFallenGames.OSA.Core;
using Com.TheFallenGames.OSA.CustomAdapters.GridView;
using frame8.Logic.Misc.Other.Extensions;

/// <summary>
/// Derives from the grid cell holder so OSA can create, collect and recycle it like any other cell;
/// the fields hold references to labels, not display values.
/// </summary>
public class ResultHistViewsHolder : Com.TheFallenGames.OSA.CustomAdapters.GridView.CellViewsHolder
{
	/// <summary>
	/// The label found at child path DrawTime; it is the only field here whose path lacks the
	/// Result prefix.
	/// </summary>
	public Text DrawTime;
	/// <summary>
	/// R_00 through R_99 are one hundred labels whose two-digit suffix matches the child they come
	/// from, so R_07 is taken from Result07 and R_42 from Result42. Keeping that pairing intact is
	/// what ties each field to its place in the prefab.
	/// </summary>
	public Text R_00;
	public Text R_01;
	public Text R_02;
	public Text R_03;
	public Text R_04;
	public Text R_05;
	public Text R_06;
	public Text R_07;
	public Text R_08;
	public Text R_09;
	public Text R_10;
	public Text R_11;
	public Text R_12;
	public Text R_13;
	public Text R_14;
	public Text R_15;
	public Text R_16;
	public Text R_17;
	public Text R_18;
	public Text R_19;
	public Text R_20;
	public Text R_21;
	public Text R_22;
	public Text R_23;
	public Text R_24;
	public Text R_25;
	public Text R_26;
	public Text R_27;
	public Text R_28;
	public Text R_29;
	public Text R_30;
	public Text R_31;
	public Text R_32;
	public Text R_33;
	public Text R_34;
	public Text R_35;
	public Text R_36;
	public Text R_37;
	public Text R_38;
	public Text R_39;
	public Text R_40;
	public Text R_41;
	public Text R_42;
	public Text R_43;
	public Text R_44;
	public Text R_45;
	public Text R_46;
	public Text R_47;
	public Text R_48;
	public Text R_49;
	public Text R_50;
	public Text R_51;
	public Text R_52;
	public Text R_53;
	public Text R_54;
	public Text R_55;
	public Text R_56;
	public Text R_57;
	public Text R_58;
	public Text R_59;
	public Text R_60;
	public Text R_61;
	public Text R_62;
	public Text R_63;
	public Text R_64;
	public Text R_65;
	public Text R_66;
	public Text R_67;
	public Text R_68;
	public Text R_69;
	public Text R_70;
	public Text R_71;
	public Text R_72;
	public Text R_73;
	public Text R_74;
	public Text R_75;
	public Text R_76;
	public Text R_77;
	public Text R_78;
	public Text R_79;
	public Text R_80;
	public Text R_81;
	public Text R_82;
	public Text R_83;
	public Text R_84;
	public Text R_85;
	public Text R_86;
	public Text R_87;
	public Text R_88;
	public Text R_89;
	public Text R_90;
	public Text R_91;
	public Text R_92;
	public Text R_93;
	public Text R_94;
	public Text R_95;
	public Text R_96;
	public Text R_97;
	public Text R_98;
	/// <summary>
	/// Adding or removing a result label means adding or removing both the field and its lookup in
	/// CollectViews, with the same two digits on each.
	/// </summary>
	public Text R_99;
	
	#region CellViewsHolder implementation
	
	/// <summary>
	/// Called by OSA when the holder is set up, before any item is bound to it, so every label
	/// reference has to be resolved here.
	/// </summary>
	public override void CollectViews()
	{
		// Must stay first: the lookups below read from views, which the base holder prepares, so
		// moving this call later would search for children before the root is known.
		base.CollectViews();

		// An out argument is always assigned unless the call throws, so each lookup replaces
		// whatever the field held before, including a reference set in the Inspector.
		views.GetComponentAtPath("DrawTime", out DrawTime);
		// Paths are resolved under views, so renaming a child in the prefab, say Result00 to
		// Result_00, breaks the match for R_00 without any compile error.
		views.GetComponentAtPath("Result00", out R_00);
		views.GetComponentAtPath("Result01", out R_01);
		views.GetComponentAtPath("Result02", out R_02);
		views.GetComponentAtPath("Result03", out R_03);
		views.GetComponentAtPath("Result04", out R_04);
		views.GetComponentAtPath("Result05", out R_05);
		views.GetComponentAtPath("Result06", out R_06);
		views.GetComponentAtPath("Result07", out R_07);
		views.GetComponentAtPath("Result08", out R_08);
		views.GetComponentAtPath("Result09", out R_09);
		views.GetComponentAtPath("Result10", out R_10);
		views.GetComponentAtPath("Result11", out R_11);
		views.GetComponentAtPath("Result12", out R_12);
		views.GetComponentAtPath("Result13", out R_13);
		views.GetComponentAtPath("Result14", out R_14);
		views.GetComponentAtPath("Result15", out R_15);
		views.GetComponentAtPath("Result16", out R_16);
		views.GetComponentAtPath("Result17", out R_17);
		views.GetComponentAtPath("Result18", out R_18);
		views.GetComponentAtPath("Result19", out R_19);
		views.GetComponentAtPath("Result20", out R_20);
		views.GetComponentAtPath("Result21", out R_21);
		views.GetComponentAtPath("Result22", out R_22);
		views.GetComponentAtPath("Result23", out R_23);
		views.GetComponentAtPath("Result24", out R_24);
		views.GetComponentAtPath("Result25", out R_25);
		views.GetComponentAtPath("Result26", out R_26);
		views.GetComponentAtPath("Result27", out R_27);
		views.GetComponentAtPath("Result28", out R_28);
		views.GetComponentAtPath("Result29", out R_29);
		views.GetComponentAtPath("Result30", out R_30);
		views.GetComponentAtPath("Result31", out R_31);
		views.GetComponentAtPath("Result32", out R_32);
		views.GetComponentAtPath("Result33", out R_33);
		views.GetComponentAtPath("Result34", out R_34);
		views.GetComponentAtPath("Result35", out R_35);
		views.GetComponentAtPath("Result36", out R_36);
		views.GetComponentAtPath("Result37", out R_37);
		views.GetComponentAtPath("Result38", out R_38);
		views.GetComponentAtPath("Result39", out R_39);
		views.GetComponentAtPath("Result40", out R_40);
		views.GetComponentAtPath("Result41", out R_41);
		views.GetComponentAtPath("Result42", out R_42);
		views.GetComponentAtPath("Result43", out R_43);
		views.GetComponentAtPath("Result44", out R_44);
		views.GetComponentAtPath("Result45", out R_45);
		views.GetComponentAtPath("Result46", out R_46);
		views.GetComponentAtPath("Result47", out R_47);
		views.GetComponentAtPath("Result48", out R_48);
		views.GetComponentAtPath("Result49", out R_49);
		views.GetComponentAtPath("Result50", out R_50);
		views.GetComponentAtPath("Result51", out R_51);
		views.GetComponentAtPath("Result52", out R_52);
		views.GetComponentAtPath("Result53", out R_53);
		views.GetComponentAtPath("Result54", out R_54);
		views.GetComponentAtPath("Result55", out R_55);
		views.GetComponentAtPath("Result56", out R_56);
		views.GetComponentAtPath("Result57", out R_57);
		views.GetComponentAtPath("Result58", out R_58);
		views.GetComponentAtPath("Result59", out R_59);
		views.GetComponentAtPath("Result60", out R_60);
		views.GetComponentAtPath("Result61", out R_61);
		views.GetComponentAtPath("Result62", out R_62);
		views.GetComponentAtPath("Result63", out R_63);
		views.GetComponentAtPath("Result64", out R_64);
		views.GetComponentAtPath("Result65", out R_65);
		views.GetComponentAtPath("Result66", out R_66);
		views.GetComponentAtPath("Result67", out R_67);
		views.GetComponentAtPath("Result68", out R_68);
		views.GetComponentAtPath("Result69", out R_69);
		views.GetComponentAtPath("Result70", out R_70);
		views.GetComponentAtPath("Result71", out R_71);
		views.GetComponentAtPath("Result72", out R_72);
		views.GetComponentAtPath("Result73", out R_73);
		views.GetComponentAtPath("Result74", out R_74);
		views.GetComponentAtPath("Result75", out R_75);
		views.GetComponentAtPath("Result76", out R_76);
		views.GetComponentAtPath("Result77", out R_77);
		views.GetComponentAtPath("Result78", out R_78);
		views.GetComponentAtPath("Result79", out R_79);
		views.GetComponentAtPath("Result80", out R_80);
		views.GetComponentAtPath("Result81", out R_81);
		views.GetComponentAtPath("Result82", out R_82);
		views.GetComponentAtPath("Result83", out R_83);
		views.GetComponentAtPath("Result84", out R_84);
		views.GetComponentAtPath("Result85", out R_85);
		views.GetComponentAtPath("Result86", out R_86);
		views.GetComponentAtPath("Result87", out R_87);
		views.GetComponentAtPath("Result88", out R_88);
		views.GetComponentAtPath("Result89", out R_89);
		views.GetComponentAtPath("Result90", out R_90);
		views.GetComponentAtPath("Result91", out R_91);
		views.GetComponentAtPath("Result92", out R_92);
		views.GetComponentAtPath("Result93", out R_93);
		views.GetComponentAtPath("Result94", out R_94);
		views.GetComponentAtPath("Result95", out R_95);
		views.GetComponentAtPath("Result96", out R_96);
		views.GetComponentAtPath("Result97", out R_97);
		views.GetComponentAtPath("Result98", out R_98);
		// The last lookup; after it all one hundred and one labels have been looked up and the
		// holder can display an item.
		views.GetComponentAtPath("Result99", out R_99);
	}
	
	#endregion
}
