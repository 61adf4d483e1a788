/*
 * Keeps a rolling history of play attempts in PlayerPrefs and answers best-score and best-gloves
 * queries per level from it. It also maps material names to rich-text descriptions. Each attempt
 * is one pipe-separated string holding the level, score, gloves and a local timestamp. The whole
 * list is JSON-encoded under the single key "MemoryCard" and rewritten on every Save, which caps
 * the list at 15 entries. The static MemoryCard list is the shared state: Build fills it from
 * PlayerPrefs and Save calls Build if the list is still null. GetScore and GetGloves return 0
 * without loading while it is null, so Build or a Save must run before the queries see stored
 * attempts.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;

/// <summary>
/// All members are static, so every caller shares the one attempt history and no instance is ever
/// needed.
/// </summary>
public class DATA   {

    /// <summary>
    /// In-memory attempt history, oldest first, holding the strings built by Save. It stays null
    /// until Build or Save runs, and the getters treat null as no history. Loaded entries are read
    /// back through ToString, so each must render as a record string.
    /// </summary>
    public static ArrayList MemoryCard;

	/// <summary>
	/// Serialises the whole list to a JSON array string with MiniJSON and stores it under Key,
	/// replacing whatever was stored there before. It runs after every change, so the stored copy
	/// mirrors MemoryCard.
	/// </summary>
	static void SaveList (string Key, ArrayList List){
        string NewData = MiniJSON.jsonEncode(List);
        PlayerPrefs.SetString(Key, NewData);
	}
	/// <summary>
	/// Reads the JSON text stored under Key and parses it back into an ArrayList through the
	/// arrayListFromJson string extension.
	/// </summary>
	static ArrayList LoadList (string Key){
		// PlayerPrefs.GetString returns an empty string when the key has never been written, which
		// is the case on a first run.
		string SavedList = PlayerPrefs.GetString (Key);
        // The result may come back null. Build turns that into an empty list, so callers of
        // LoadList must cope with null themselves.
        return SavedList.arrayListFromJson();
	}

    /// <summary>
    /// Loads the saved history into MemoryCard and starts an empty list when nothing usable comes
    /// back. A second call rereads PlayerPrefs and replaces the in-memory list, which loses nothing
    /// here because Save persists on every add.
    /// </summary>
    public static void Build()
    {
        MemoryCard = LoadList("MemoryCard");
        if (MemoryCard == null)
        {
            // With a fresh empty list, the next Save writes a one-record history over the stored
            // key.
            MemoryCard = new ArrayList();
        }
        // Capacity only preallocates room for 15 entries and does not limit Count. The 15-entry
        // limit comes from Save dropping the oldest record.
        MemoryCard.Capacity = 15;
    }


    /* PLAY */

    public static string[] Get(string Encoded)
    {
        // Expected Format = "Level|Score|Gloves|Now"
        return Encoded.Split(new char[] { "|"[0] });
    }

    /// <summary>
    /// Records one attempt and persists the full history at once. New records are appended at the
    /// end, so index 0 always holds the oldest one.
    /// </summary>
    public static void Save(string Level,int Score, int Gloves)
    {
        // Lazy loading here means the first save of a session keeps earlier stored attempts
        // instead of overwriting them with a one-entry list.
        if (MemoryCard == null)
        {
            Build();
        }
        // The layout matches what Get splits: field 0 is the level, 1 the score, 2 the gloves and
        // 3 the time from DateTime.Now in the current culture's format. For example, level "L3"
        // with score 1200 and gloves 2 gives "L3|1200|2|" followed by the local time. No shown
        // code reads the timestamp back.
        string attempt = Level + "|" + Score.ToString() + "|" + Gloves.ToString() + "|" + System.DateTime.Now.ToString();



        // Rolling window: with 15 stored, the record at index 0 is dropped first and the new one
        // is then added, leaving 15. With 14 stored, nothing is dropped and the count becomes 15.
        if (MemoryCard.Count >= 15) {
            MemoryCard.RemoveAt(0);
        }
        // Appending keeps the list in chronological order, which is what makes RemoveAt(0) discard
        // the oldest attempt.
        MemoryCard.Add(attempt);
        // The whole list is rewritten each time. The JSON size stays bounded because of the
        // 15-entry cap.
        SaveList("MemoryCard", MemoryCard);
    }

    /// <summary>
    /// Starts a level by way of the splash scene. The level name travels through the static
    /// Inputs.Level field, because the scene-loading call takes only a scene name.
    /// </summary>
    public static void Load(string Level)
    {
        // Assigned before the scene change, so anything that reads Inputs.Level after the switch
        // sees the new level name.
        Inputs.Level = Level;
        // Loading a scene by name requires a scene called "Splash-Screen" to be included in the
        // build settings.
        Application.LoadLevel("Splash-Screen");
    }

    /// <summary>
    /// Returns the highest score stored for Level, or 0 when there is none. Because max starts at
    /// 0, negative scores never show. An unbuilt (null) history also gives 0 rather than triggering
    /// a load.
    /// </summary>
    public static int GetScore(string Level)
    {
        if (MemoryCard == null)
        {
            return 0;
        }
        int max = 0;
        // Every record is scanned. Order is irrelevant because only the running maximum is kept.
        for (int i = 0; i < MemoryCard.Count; i++)
        {
            // Get splits on '|', so get[0] always exists, even for a record with no separator.
            // get[1] exists only if the record contains at least one '|'.
            string[] get = Get(MemoryCard[i].ToString());
            try
            {
                // The && short-circuits, so scores are parsed only for records of the requested
                // level, and malformed records of other levels never throw. Level matching is an
                // exact, case-sensitive comparison. For example, records "L1|50|2|…", "L1|80|1|…"
                // and "L2|99|3|…" give GetScore("L1") = 80.
                if (get[0] == Level && int.Parse(get[1]) > max)
                {
                    // The score is parsed a second time to store it; the first parse only served
                    // the comparison.
                    max = int.Parse(get[1]);
                }
            }
            catch
            {
                // A matching record with a missing or non-numeric score field throws, and max is
                // reset to 0. Earlier bests are therefore dropped, and only matching records after
                // the last bad one count toward the result.
                max = 0;
            }

        }
        return max;
    }

    /// <summary>
    /// Runs the same scan as GetScore but over field 2, the gloves count. The two maxima are
    /// computed independently, so the best gloves may come from a different attempt than the best
    /// score. With "L1|80|1|…" and "L1|50|3|…", GetScore gives 80 and GetGloves gives 3.
    /// </summary>
    public static int GetGloves(string Level)
    {
        if (MemoryCard == null)
        {
            return 0;
        }
        int max = 0;
        for (int i = 0; i < MemoryCard.Count; i++)
        {
            // Get splits on '|', so a record needs at least two separators before get[2] exists.
            string[] get = Get(MemoryCard[i].ToString());
            try
            {
                // Only records of the requested level reach the parse. A matching record with
                // fewer than three fields throws IndexOutOfRangeException, which is caught below.
                if (get[0] == Level && int.Parse(get[2]) > max)
                {
                    max = int.Parse(get[2]);
                }
            }
            catch
            {
                // As in GetScore, an exception resets the running maximum to 0 instead of just
                // skipping the bad record.
                max = 0;
            }

        }
        // Returns 0 both when no record matches and when the last bad record of the level came
        // after all its good ones.
        return max;
    }



    /* DOCTOR */

    public static string GetMaterialDescription(string Name)
    {
        // Looks the material up by substring of the lowercased name. Keys are tested in a fixed
        // order and the first match wins, so a name containing several keys gets the earliest one:
        // "Gold Mega-Cube" returns the cube text, not the gold text. Each result begins with a
        // white Unity rich-text title line, then a newline and the body. A null Name throws on
        // ToLower.
        if (Name.ToLower().Contains("mega-cube")) { return "<color=white>Fountain of massive amounts of energy.</color>\nThe origins of this technology are uncertain. Due to the extinction of ancient conventional methods of creating usable energy this kind of device can be found everywhere as a replacement, after the rise of the cybernetic society."; }

        // Every key from here on shares the same white title line and differs only in the body
        // text that follows the newline.
        if (Name.ToLower().Contains("antique")) { return "<color=white>Material for creation of a 'Mega-Cube'.</color>\nGlass produced by the historical mouth-blown cylinder method. The craftsmen used to blow a glass cylinder which was annealed and cooled. The cylinder is then scored lengthwise, separated, re-heated and folded out into a flat sheet. Common characteristics include attractive linear striations and a very pristine surface."; }
        if (Name.ToLower().Contains("baroque")) { return "<color=white>Material for creation of a 'Mega-Cube'.</color>\nA machine made 'reamy' glass, created by combining glasses of mis-matched compositions. The different glasses oppose each other when they are stirred together, creating artistic swirls."; }
        if (Name.ToLower().Contains("beveled")) { return "<color=white>Material for creation of a 'Mega-Cube'.</color>\nCold glass with edges that have been ground and polished to an angle other than 90 degrees. Transmitted light is refracted and prism-like effect results."; }
        if (Name.ToLower().Contains("cathedral")) { return "<color=white>Material for creation of a 'Mega-Cube'.</color>\nSheet glass, may be coloured and is textured on one side. The name draws from the fact that windows of stained glass were a feature of medieval European cathedrals from the 10th century onwards. The term cathedral glass was sometimes applied erroneously to the windows of cathedrals as an alternative to the term stained glass."; }
        if (Name.ToLower().Contains("crackle")) { return "<color=white>Material for creation of a 'Mega-Cube'.</color>\nCrackle glass was first developed in 16th century Venice. Master Venetian glass blowers invented the process of briefly submerging molten hot balls of glass in very cold water, which resulted in the outer layer of the glass cracking. The process would then continue with the glass being reheated and blown into the desired shape. As the glass was shaped and expanded, the cracks would become larger, resulting in a distinctive crackled effect."; }
        if (Name.ToLower().Contains("dichroic")) { return "<color=white>Material for creation of a 'Mega-Cube'.</color>\nDichroic glass is glass containing multiple micro-layers of metals or oxides which give the glass dichroic optical properties.  The main characteristic of dichroic glass is that it has a particular transmitted color and a completely different reflected color, as certain wavelengths of light either pass through or are reflected. This causes an array of color to be displayed. The colors shift depending on the angle of view. Dichroic glass is an example of thin-film optics."; }
        if (Name.ToLower().Contains("drapery")) { return "<color=white>Material for creation of a 'Mega-Cube'.</color>\nDrapery glass refers to a sheet of heavily folded glass that suggests fabric folds. The making of drapery glass requires skill and experience. A small diameter hand-held roller is manipulated forcefully over a sheet of molten glass to produce heavy ripples, while folding and creasing the entire sheet. The ripples become rigid and permanent as the glass cools. Each sheet produced from this artisanal process is unique."; }
        if (Name.ToLower().Contains("muffle")) { return "<color=white>Material for creation of a 'Mega-Cube'.</color>\nOriginally popular in Victorian windows, English Muffle glass was being reintroduced in both restoration and new architectural designs. This glass was known for its traditional muted colors, highly refractive texture and crystalline quality."; }
        if (Name.ToLower().Contains("streamer")) { return "<color=white>Material for creation of a 'Mega-Cube'.</color>\nFracture-streamer glass refers to a sheet of glass with a pattern of glass strings, and irregularly shaped, thin glass wafers, affixed to its surface. Both streamers and fractures are applied to sheet glass during the rolling process."; }
        if (Name.ToLower().Contains("gluechip")) { return "<color=white>Material for creation of a 'Mega-Cube'.</color>\nGlue-chipped glass is glass that has been etched and covered in warm, wet hide glue. As the glue cools, it attaches to the rough glass. As it dries, it shrinks and rips thin shards off the surface in a fern-like random pattern. Etching increases the surface area and allows the glue to get a firm grip on the glass."; }
        if (Name.ToLower().Contains("iridescent")) { return "<color=white>Material for creation of a 'Mega-Cube'.</color>\nIredescent glass often has a distinctive characteristic that is common in some glass from classical antiquity: it possesses a superficial iridescence. This iridescence causes the surface to shimmer, but also causes a degree of opacity. This iridescent effect of the glass was obtained by mixing different colors of glass together while hot."; }
        if (Name.ToLower().Contains("jewel")) { return "<color=white>Material for creation of a 'Mega-Cube'.</color>\nJewel glass are curved, comma-shaped beads that appeared in prehistoric Japan from the Final Jomon period through the Kofun period, approximately 1,000 BC to the 6th century AD. The beads, described as jewels, were made of primitive glass and earthen materials in the early period, but by the end of the Kofun period were made almost exclusively of jade. Jewel Glass originally served as decorative jewelry, but by the end of the Kofun period functioned as ceremonial and religious objects."; }
        // This key is tested before the metals, so "Gold Opalescent" returns this entry rather
        // than the gold one.
        if (Name.ToLower().Contains("opalescent")) { return "<color=white>Material for creation of a 'Mega-Cube'.</color>\nThe term Opalescent glass is commonly used to describe glass where more than one color is present, being fused during the manufacture, as against flashed glass in which two colors may be laminated, or silver stained glass where a solution of silver nitrate is superficially applied, turning red glass to orange and blue glass to green. Some opalescent glass was used by several stained glass studios in England from the 1860s and 1870s onwards. Its use became increasingly common."; }
        if (Name.ToLower().Contains("streaky")) { return "<color=white>Material for creation of a 'Mega-Cube'.</color>\nStreaky glass working uses a variety of processes, according to the working temperature and the time the glass spends at this temperature. The glass becomes progressively softer, less rigid and less viscous with temperature. Kiln-worked glass  responds slowly though, and so the amount by which this affects the glass depends on the time it spends at working temperature. After chill, the glass presents smooth transitions of color streaks."; }
        // Matching is by substring anywhere in the name, so "Waterproof Rubber" returns this
        // entry, because "water" is tested before "rubber".
        if (Name.ToLower().Contains("water")) { return "<color=white>Material for creation of a 'Mega-Cube'.</color>\nSoluble glass, colorless, transparent, substance used as a powder or as a transparent, viscous solution in water. Chemically it is sodium silicate, potassium silicate, or a mixture of these. It is prepared by fusing sodium or potassium carbonate with sand or by heating sodium or potassium hydroxide with sand under pressure. Water glass is very soluble in water, but the glassy solid dissolves slowly, even in boiling water. Water glass has adhesive properties and is fire resistant."; }
        if (Name.ToLower().Contains("wispy")) { return "<color=white>Material for creation of a 'Mega-Cube'.</color>\nProduced by pouring molten glass onto a metal or graphite table and immediately rolling it into a sheet using a large metal cylinder, similar to rolling out a pie crust. Is never fully transparent, but doesn't necessarily have much texture. It can be pushed and tugged while molten for certain effects. Was first commercially produced around the mid-1830s and is widely used today. It is often called cathedral glass, but this has nothing to do with medieval cathedrals."; }


        // The metal keys follow all the glass keys and are only reached when no glass key matched.
        if (Name.ToLower().Contains("aluminium")) { return "<color=white>Material for creation of a 'Mega-Cube'.</color>\nAluminium is the third most abundant element, after oxygen and silicon, and the most abundant metal in the Earth's crust. It makes up about 8% by weight of the Earth's solid surface. Aluminium metal is so chemically reactive that native specimens are rare and limited to extreme reducing environments. Instead, it is found combined in over 270 different minerals. The chief ore of aluminium is bauxite. Aluminium is remarkable for the metal's low density and for its ability to resist corrosion due to the phenomenon of passivation."; }
        if (Name.ToLower().Contains("bronze")) { return "<color=white>Material for creation of a 'Mega-Cube'.</color>\nMetal alloy consisting primarily of copper, usually with tin as the main additive. It is hard and brittle, and it was particularly significant in antiquity, so much so that the Bronze Age was named after the metal. However, since 'bronze' is a somewhat imprecise term, and historical pieces have variable compositions, in particular with an unclear boundary with brass, modern museum and scholarly descriptions of older objects increasingly use the more cautious and inclusive term 'copper alloy' instead. Historically the term latten was used for such alloys."; }
        if (Name.ToLower().Contains("chromium")) { return "<color=white>Material for creation of a 'Mega-Cube'.</color>\nChromium is a chemical element. It is a steely-gray, lustrous, hard metal that takes a high polish and has a high melting point. Chromium oxide was used by the Chinese in the Qin dynasty over 2000 years ago to coat weapons such as bronze crossbow bolts and steel swords found at the Terracotta Army. It later came to the attention of the West when it was discovered in the mineral crocoite in 1797. Crocoite was used as a pigment, and after the discovery that the mineral chromite also contains chromium, this mineral was used to produce pigments as well."; }
        if (Name.ToLower().Contains("cobalt")) { return "<color=white>Material for creation of a 'Mega-Cube'.</color>\nFound naturally only in chemically combined form. The free element, produced by reductive smelting, is a hard, lustrous, silver-gray metal. Cobalt-based blue pigments have been used since ancient times for jewelry. Miners had long used the name kobold ore for some of the blue-pigment producing minerals; they were named because they were poor in known metals and gave poisonous arsenic-containing fumes upon smelting. In 1735, such ores were found to be reducible to a new metal, and this was ultimately named as Cobalt."; }
        if (Name.ToLower().Contains("copper")) { return "<color=white>Material for creation of a 'Mega-Cube'.</color>\nDuctile metal with very high thermal and electrical conductivity. Pure copper is soft and malleable; a freshly exposed surface has a reddish-orange color. It is used as a conductor of heat and electricity, a building material, and a constituent of various metal alloys. The metal and its alloys have been used for thousands of years. In the Roman era, copper was principally mined on Cyprus, hence the origin of the name of the metal as ‘Cyprium’, later shortened to ‘Cuprum’. Its compounds are commonly encountered as copper salts."; }
        if (Name.ToLower().Contains("gold")) { return "<color=white>Material for creation of a 'Mega-Cube'.</color>\nDense, soft, shiny, malleable and ductile metal. Pure gold has a bright yellow color and luster traditionally considered attractive, which it maintains without oxidizing in air or water. It is one of the least reactive chemical elements solid under standard conditions. The metal therefore occurs often in free elemental form, as nuggets or grains in rocks, in veins and in alluvial deposits. Less commonly, it occurs in minerals as gold compounds, usually with tellurium."; }
        if (Name.ToLower().Contains("iron")) { return "<color=white>Material for creation of a 'Mega-Cube'.</color>\nA metal in the first transition series. It is the most common element forming the planet Earth as a whole, forming much of Earth's outer and inner core. It is the fourth most common element in the Earth's crust. Iron's very common presence in rocky planets like Earth is due to its abundant production as a result of fusion in high-mass stars. Elemental iron occurs in meteoroids and other low oxygen environments, but is reactive to oxygen and water. Fresh iron surfaces appear lustrous silvery-gray, but oxidize in normal air, also known as rust."; }
        if (Name.ToLower().Contains("lithium")) { return "<color=white>Material for creation of a 'Mega-Cube'.</color>\nA soft, silver-white metal. It belongs to the alkali metal group of chemical elements. Under standard conditions it is the lightest metal and the least dense solid element. Like all alkali metals, lithium is highly reactive and flammable. For this reason, it is typically stored in mineral oil. When cut open, lithium exhibits a metallic luster, but contact with moist air corrodes the surface quickly to a dull silvery gray, then black tarnish. Because of its high reactivity, lithium never occurs freely in nature, only appears in ionic compounds."; }
        if (Name.ToLower().Contains("nickel")) { return "<color=white>Material for creation of a 'Mega-Cube'.</color>\nA silvery-white lustrous metal with a slight golden tinge. Pure nickel shows a significant chemical activity that can be observed when nickel is powdered to maximize the exposed surface area on which reactions can occur. Nickel is reactive enough with oxygen so that native nickel is rarely found on Earth's surface, being mostly confined to the interiors of larger nickel–iron meteorites that were protected from oxidation during their time in space. On Earth, such native nickel is always found in combination with iron."; }
        if (Name.ToLower().Contains("silver")) { return "<color=white>Material for creation of a 'Mega-Cube'.</color>\nA soft, white, lustrous transition metal, it has the highest electrical conductivity of any element and the highest thermal conductivity of any metal. The metal occurs naturally in its pure, free form, as an alloy with gold and other metals, and in minerals such as argentite and chlorargyrite. Silver had long been valued as a precious metal, and it was used as an investment, to make ornaments, jewelry, high-value tableware, utensils, and currency coins."; }
        if (Name.ToLower().Contains("osmium")) { return "<color=white>Material for creation of a 'Mega-Cube'.</color>\nIt is a hard, brittle, blue-gray or blue-black transition metal in the platinum family and is the densest naturally occurring element. It is found in nature as an alloy, mostly in platinum ores; its alloys with platinum, iridium, and other platinum group metals are employed in fountain pen tips, electrical contacts, and other applications where extreme durability and hardness are needed."; }
        if (Name.ToLower().Contains("titanium")) { return "<color=white>Material for creation of a 'Mega-Cube'.</color>\nIt has a low density and is a strong, lustrous, corrosion-resistant transition metal with a silver color. Titanium was discovered in Cornwall, Great Britain, in 1791 and named for the Titans of Greek mythology. The element occurs within a number of mineral deposits, principally rutile and ilmenite, which are widely distributed in the Earth's crust and lithosphere, and it is found in almost all living things, rocks, water bodies, and soils. The metal is extracted from its principal mineral ores via the Kroll process or the Hunter process."; }
        // The plastic keys come after the metals. A name combining a metal and a plastic, such as
        // "Copper Nylon", resolves to the metal.
        if (Name.ToLower().Contains("bakelite")) { return "<color=white>Material for creation of a 'Mega-Cube'.</color>\nBakelite, or polyoxybenzylmethylenglycolanhydride, is an early plastic. It is a thermosetting phenol formaldehyde resin, formed from an elimination reaction of phenol with formaldehyde. One of the first plastics made from synthetic components, Bakelite was used for its electrical nonconductivity and heat-resistant properties in electrical insulators, radio and telephone casings, and such diverse products as kitchenware, jewelry, pipe stems, and children's toys."; }
        if (Name.ToLower().Contains("nylon")) { return "<color=white>Material for creation of a 'Mega-Cube'.</color>\nThe plastics industry was revolutionized with the announcement of polyamide, far better known by its trade name nylon. Nylon was the first purely synthetic fiber, introduced in 1939. Subsequently polyamides have been developed based on nylon; Nylons still remain important plastics. In its bulk form it is very wear resistant and so is used to build gears, plain bearings, valve seats, seals and because of good heat-resistance, increasingly for under-the-hood applications in cars, and other mechanical parts."; }
        if (Name.ToLower().Contains("perspex")) { return "<color=white>Material for creation of a 'Mega-Cube'.</color>\nALso known as PMMA, the first PMMA acid was created in 1843. Methacrylic acid, derived from PMMA acid, was formulated in 1865. The reaction between methacrylic acid and methanol results in the ester methyl methacrylate. In 1936 the first commercially viable production of PMMA shapes began. During World War II PMMA was used for submarine periscopes, windshields, canopies, and gun turrets for airplanes."; }
        if (Name.ToLower().Contains("polycarbonate")) { return "<color=white>Material for creation of a 'Mega-Cube'.</color>\nPolycarbonates are a particular group of thermoplastic polymers. They are easily worked, molded, and thermoformed. Because of these properties, polycarbonates find many applications. Polycarbonates received their name because they are polymers containing carbonate groups. Most polycarbonates of commercial interest are derived from rigid monomers. A balance of useful features including temperature resistance, impact resistance and optical properties position polycarbonates between commodity plastics and engineering plastics."; }
        if (Name.ToLower().Contains("polyester")) { return "<color=white>Material for creation of a 'Mega-Cube'.</color>\nPolyester is a category of polymers which contain the ester functional group in their main chain. Although there are many polyesters, the term 'polyester' as a specific material most commonly refers to polyethylene terephthalate, PET. Polyesters include naturally occurring chemicals, such as in the cutin of plant cuticles, as well as synthetics through step-growth polymerization such as polycarbonate and polybutyrate. Natural polyesters and a few synthetic ones are biodegradable, but most synthetic polyesters are not."; }
        if (Name.ToLower().Contains("polystyrene")) { return "<color=white>Material for creation of a 'Mega-Cube'.</color>\nPolystyrene, PS, is an aromatic polymer made from the monomer styrene, a liquid petrochemical. Polystyrene is one of the most widely used plastics, the scale of its production was several billion kilograms per year. Products made from foamed polystyrene are ubiquitous, for example packing materials, insulation, and foam drink cups. Its very slow biodegradation was a focus of controversy, and it was often abundant as a form of litter in the outdoor environment, particularly along shores and waterways especially in its low density cellular form."; }
        if (Name.ToLower().Contains("rubber")) { return "<color=white>Material for creation of a 'Mega-Cube'.</color>\nNatural rubber is a mixture of organic compound polyisoprene and other organic compounds as well as water. This polymer is the main component. This material is classified as an elastomer. It is derived from latex. Polyisoprene can also be produced synthetically. Natural rubber was used extensively in many applications and products, as is synthetic rubber. It is normally very stretchy and flexible and extremely waterproof."; }
        if (Name.ToLower().Contains("styrofoam")) { return "<color=white>Material for creation of a 'Mega-Cube'.</color>\nIn the United States and Canada, the word styrofoam was often incorrectly used as a generic term for expanded polystyrene foam, such as disposable coffee cups, coolers, or cushioning material in packaging, which was typically white and was made of expanded polystyrene beads. This is a different material from the extruded polystyrene used for Styrofoam insulation. The polystyrene foam used for craft applications is moderately soluble in many organic solvents, cyanoacrylate, and the propellants and solvents of spray paint."; }
        // "ash" is a short key tested after all glass, metal and plastic keys, so it fires only
        // when none of those matched. It then matches any name containing those three letters:
        // "Washed Oak" returns the ash text before "oak" is reached.
        if (Name.ToLower().Contains("ash")) { return "<color=white>Material for creation of a 'Mega-Cube'.</color>\nAsh trees are medium to large trees of the genus fraxinus of the family Oleaceae. The family contains between 45 and 65 species. Some of them are evergreen, but most are deciduous. They grow in most parts of the world. The seeds are commonly known as keys in English. They are a type of fruit known as a samara. Most of the ash species have light-green, oval shaped, pinnate leaves. If they are deciduous they may turn yellow before dropping, sometimes frost may cause them to drop while still green."; }
        if (Name.ToLower().Contains("birch")) { return "<color=white>Material for creation of a 'Mega-Cube'.</color>\nBirch is a broadleaved deciduous hardwood tree of the genus Betula, in the family Betulaceae which also includes alders, hazels and hornbeams and is closely related to the oak family, Fagaceae. The genus Betula contains from 30 to 60 known taxa of which 11 are on the IUCN 2011 Red List of Threatened Species. They are typically rather short-lived pioneer species widespread in the Northern Hemisphere particularly in northern temperate and boreal climates."; }
        if (Name.ToLower().Contains("walnut")) { return "<color=white>Material for creation of a 'Mega-Cube'.</color>\nA walnut is an edible seed of any tree of the genus Juglans, especially the Persian walnut, Juglans regia. Black Walnut also known as the Eastern Black walnut is a specific type of walnut that is native to eastern North America. It grows mostly in riparian zones, from southern Ontario, west to southeast South Dakota, south to Georgia, northern Florida and southwest to central Texas. Isolated wild trees in the Upper Ottawa Valley may be an isolated native population or may have derived from planted trees."; }
        if (Name.ToLower().Contains("cedar")) { return "<color=white>Material for creation of a 'Mega-Cube'.</color>\nCedar wood comes from several different trees that grow in different parts of the world, and may have different uses. Calocedrus decurrens, is the primary type of wood used for making pencils. Cedrela odorata, is fragrant, insect-repellent, and light-weight, primarily used to protect clothing from insects. Cedrus, was once an important timber in the Mediterranean area, used for building and shipbuilding, but severely overexploited for thousands of years."; }
        // "oak" is the last key checked, so it is reached only when every other key has failed to
        // match.
        if (Name.ToLower().Contains("oak")) { return "<color=white>Material for creation of a 'Mega-Cube'.</color>\nAn oak is a tree or shrub in the genus Quercus, of which about 600 species exist. 'Oak' may also appear in the names of species in related genera, notably Lithocarpus. The genus is native to the Northern Hemisphere, and includes deciduous and evergreen species extending from cool temperate to tropical latitudes in Asia and the Americas. Oaks have spirally arranged leaves, with lobed margins in many species; some have serrated leaves or entire leaves with smooth margins."; }


        // A name that matches no key gets an empty string rather than null, so the result is never
        // null for a non-null Name.
        return string.Empty;
    }


}
