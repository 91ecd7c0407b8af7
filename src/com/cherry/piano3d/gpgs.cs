/*
 * Holds string identifiers as compile-time constants on a static class, with no state and no
 * logic. Members whose names start with leaderboard_ are named after song titles. Members starting
 * with achievement_ are named after score, game-count, level and share milestones. Callers refer
 * to each string by its member name. Because every member is const, its value is copied into
 * calling code when that code compiles, so an edit to a value here reaches other assemblies only
 * after they are rebuilt.
 */
using UnityEngine;

namespace com.cherry.piano3d
{
	/// <summary>
	/// Being static, the class cannot be instantiated, so members are read directly as
	/// gpgs.member_name. Every value differs from every other, so a dictionary or switch keyed on
	/// these strings will not have two members collide.
	/// </summary>
	public static class gpgs
	{
		/// <summary>
		/// Leaderboard and achievement members are interleaved, not grouped or sorted, so look
		/// members up by name and prefix rather than by position. Names keep their spelling exactly
		/// as written, and every reference must match it character for character.
		/// </summary>
		public const string leaderboard_head_shoulder_knees_toes = "PLACEHOLDER_LEADERBOARD_HEAD_SHOULDER_KNEES_TOES";
		public const string leaderboard_christ_de_tru_gode_jesus__joy_of_mans_desiring = "PLACEHOLDER_LEADERBOARD_CHRIST_DE_TRU_GODE_JESUS__JOY_OF_MANS_DESIRING";
		/// <summary>
		/// The number in an achievement name is only part of the identifier. Nothing here checks a
		/// score or count against it, so whatever code uses the constant decides when it applies.
		/// The single-score members are 100, 300, 500, 1000 and 2000.
		/// </summary>
		public const string achievement_2000_score = "PLACEHOLDER_ACHIEVEMENT_2000_SCORE";
		public const string leaderboard_salut_damour = "PLACEHOLDER_LEADERBOARD_SALUT_DAMOUR";
		public const string leaderboard_the_skaters_walts = "PLACEHOLDER_LEADERBOARD_THE_SKATERS_WALTS";
		public const string leaderboard_clench_fists = "PLACEHOLDER_LEADERBOARD_CLENCH_FISTS";
		public const string leaderboard_entertainer = "PLACEHOLDER_LEADERBOARD_ENTERTAINER";
		/// <summary>
		/// The game-count achievements are scattered through the class: 50 is declared further
		/// down, as are 100 and 1000, and 5000 is declared here. Keep that in mind when searching
		/// for the full series.
		/// </summary>
		public const string achievement_5000_games = "PLACEHOLDER_ACHIEVEMENT_5000_GAMES";
		public const string leaderboard_eine_kleine_nachtmusik_allegro = "PLACEHOLDER_LEADERBOARD_EINE_KLEINE_NACHTMUSIK_ALLEGRO";
		public const string leaderboard_hometown = "PLACEHOLDER_LEADERBOARD_HOMETOWN";
		public const string leaderboard_leave = "PLACEHOLDER_LEADERBOARD_LEAVE";
		public const string leaderboard_in_the_woods_musician = "PLACEHOLDER_LEADERBOARD_IN_THE_WOODS_MUSICIAN";
		public const string leaderboard_chukoo_waltz = "PLACEHOLDER_LEADERBOARD_CHUKOO_WALTZ";
		public const string leaderboard_vivaldi__four_seasons__winter__ii_largo = "PLACEHOLDER_LEADERBOARD_VIVALDI__FOUR_SEASONS__WINTER__II_LARGO";
		public const string leaderboard_dollys_dreaming_and_awaking = "PLACEHOLDER_LEADERBOARD_DOLLYS_DREAMING_AND_AWAKING";
		/// <summary>
		/// The level achievements are 30 here, 5 further down and 10 later still. Their declaration
		/// order does not follow their numeric order.
		/// </summary>
		public const string achievement_level_30 = "PLACEHOLDER_ACHIEVEMENT_LEVEL_30";
		public const string leaderboard_romance = "PLACEHOLDER_LEADERBOARD_ROMANCE";
		public const string leaderboard_auf_flugeln_des_gesanges = "PLACEHOLDER_LEADERBOARD_AUF_FLUGELN_DES_GESANGES";
		public const string leaderboard_the_bluebells_of_scotland = "PLACEHOLDER_LEADERBOARD_THE_BLUEBELLS_OF_SCOTLAND";
		public const string leaderboard_swanee = "PLACEHOLDER_LEADERBOARD_SWANEE";
		/// <summary>
		/// This member, leaderboard_chukoo_waltz and leaderboard_the_song_of_chuckoo are three
		/// separate constants with different values. Choosing one does not touch the others, so a
		/// rename must target the exact member.
		/// </summary>
		public const string leaderboard_cuckoo = "PLACEHOLDER_LEADERBOARD_CUCKOO";
		public const string achievement_100_score = "PLACEHOLDER_ACHIEVEMENT_100_SCORE";
		public const string leaderboard_turkish_march = "PLACEHOLDER_LEADERBOARD_TURKISH_MARCH";
		public const string achievement_100_games = "PLACEHOLDER_ACHIEVEMENT_100_GAMES";
		public const string leaderboard_silent_night_holy_night = "PLACEHOLDER_LEADERBOARD_SILENT_NIGHT_HOLY_NIGHT";
		public const string leaderboard_edelweiss = "PLACEHOLDER_LEADERBOARD_EDELWEISS";
		public const string leaderboard_muss_i_denn = "PLACEHOLDER_LEADERBOARD_MUSS_I_DENN";
		public const string achievement_500_score = "PLACEHOLDER_ACHIEVEMENT_500_SCORE";
		public const string leaderboard_teachers_grace = "PLACEHOLDER_LEADERBOARD_TEACHERS_GRACE";
		public const string leaderboard_moonlight_sonata = "PLACEHOLDER_LEADERBOARD_MOONLIGHT_SONATA";
		/// <summary>
		/// The share achievements are 50 here, 10 and 20 further down. As with the other series,
		/// they are independent constants, and nothing links one to the next.
		/// </summary>
		public const string achievement_share_50 = "PLACEHOLDER_ACHIEVEMENT_SHARE_50";
		public const string leaderboard_voices_of_spring_waltz__johann_strauss = "PLACEHOLDER_LEADERBOARD_VOICES_OF_SPRING_WALTZ__JOHANN_STRAUSS";
		public const string leaderboard_martini_piacer_damor = "PLACEHOLDER_LEADERBOARD_MARTINI_PIACER_DAMOR";
		public const string leaderboard_walts = "PLACEHOLDER_LEADERBOARD_WALTS";
		public const string leaderboard_from_the_new_world = "PLACEHOLDER_LEADERBOARD_FROM_THE_NEW_WORLD";
		public const string leaderboard_spring_song = "PLACEHOLDER_LEADERBOARD_SPRING_SONG";
		public const string achievement_300_score = "PLACEHOLDER_ACHIEVEMENT_300_SCORE";
		public const string leaderboard_le_nozze_di_figaro = "PLACEHOLDER_LEADERBOARD_LE_NOZZE_DI_FIGARO";
		public const string leaderboard_ten_little_indian = "PLACEHOLDER_LEADERBOARD_TEN_LITTLE_INDIAN";
		/// <summary>
		/// The total-score achievements (5000 here, 50000 and 10000 later) are separate members
		/// from the single-score ones such as achievement_1000_score. Mixing the two series up
		/// would point code at the wrong identifier.
		/// </summary>
		public const string achievement_total_5000_score = "PLACEHOLDER_ACHIEVEMENT_TOTAL_5000_SCORE";
		public const string achievement_level_5 = "PLACEHOLDER_ACHIEVEMENT_LEVEL_5";
		public const string leaderboard_bach__musette_in_d_major_anh126 = "PLACEHOLDER_LEADERBOARD_BACH__MUSETTE_IN_D_MAJOR_ANH126";
		public const string achievement_1000_score = "PLACEHOLDER_ACHIEVEMENT_1000_SCORE";
		public const string leaderboard_cinderella = "PLACEHOLDER_LEADERBOARD_CINDERELLA";
		public const string achievement_50_games = "PLACEHOLDER_ACHIEVEMENT_50_GAMES";
		public const string achievement_1000_games = "PLACEHOLDER_ACHIEVEMENT_1000_GAMES";
		public const string leaderboard_plop_plop_plop_plop = "PLACEHOLDER_LEADERBOARD_PLOP_PLOP_PLOP_PLOP";
		public const string leaderboard_rigoletto = "PLACEHOLDER_LEADERBOARD_RIGOLETTO";
		public const string leaderboard_dreaming_of_home_and_mother = "PLACEHOLDER_LEADERBOARD_DREAMING_OF_HOME_AND_MOTHER";
		public const string leaderboard_trumpet_serenade = "PLACEHOLDER_LEADERBOARD_TRUMPET_SERENADE";
		public const string leaderboard_if_youre_happy_and_you_know_it = "PLACEHOLDER_LEADERBOARD_IF_YOURE_HAPPY_AND_YOU_KNOW_IT";
		public const string leaderboard_beautiful_dreamer = "PLACEHOLDER_LEADERBOARD_BEAUTIFUL_DREAMER";
		public const string leaderboard_mary_had_a_little_lamb = "PLACEHOLDER_LEADERBOARD_MARY_HAD_A_LITTLE_LAMB";
		public const string leaderboard_santa_lucia = "PLACEHOLDER_LEADERBOARD_SANTA_LUCIA";
		public const string leaderboard_congratulations = "PLACEHOLDER_LEADERBOARD_CONGRATULATIONS";
		public const string leaderboard_milky_way_in_blue_sky = "PLACEHOLDER_LEADERBOARD_MILKY_WAY_IN_BLUE_SKY";
		public const string leaderboard_frohliche_landmann = "PLACEHOLDER_LEADERBOARD_FROHLICHE_LANDMANN";
		public const string leaderboard_fschubert__avemaria = "PLACEHOLDER_LEADERBOARD_FSCHUBERT__AVEMARIA";
		public const string leaderboard_joy_to_the_world = "PLACEHOLDER_LEADERBOARD_JOY_TO_THE_WORLD";
		public const string leaderboard_dancing_doll = "PLACEHOLDER_LEADERBOARD_DANCING_DOLL";
		public const string leaderboard_green_sleaves = "PLACEHOLDER_LEADERBOARD_GREEN_SLEAVES";
		public const string leaderboard_song_of_italy = "PLACEHOLDER_LEADERBOARD_SONG_OF_ITALY";
		/// <summary>
		/// Names such as this one keep unusual spellings. Since the value is what callers use,
		/// correcting the spelling of the member alone would break every reference to it without
		/// changing what they receive.
		/// </summary>
		public const string leaderboard_beethoven_sympony__chorus = "PLACEHOLDER_LEADERBOARD_BEETHOVEN_SYMPONY__CHORUS";
		public const string leaderboard_flathead_mullet = "PLACEHOLDER_LEADERBOARD_FLATHEAD_MULLET";
		public const string leaderboard_csikos_post = "PLACEHOLDER_LEADERBOARD_CSIKOS_POST";
		public const string leaderboard_la_campanella = "PLACEHOLDER_LEADERBOARD_LA_CAMPANELLA";
		public const string leaderboard_fur_elise = "PLACEHOLDER_LEADERBOARD_FUR_ELISE";
		public const string leaderboard_tristesse = "PLACEHOLDER_LEADERBOARD_TRISTESSE";
		public const string leaderboard_long_long_ago = "PLACEHOLDER_LEADERBOARD_LONG_LONG_AGO";
		public const string leaderboard_lorelei = "PLACEHOLDER_LEADERBOARD_LORELEI";
		public const string leaderboard_toy_symphony_ii_minuetto = "PLACEHOLDER_LEADERBOARD_TOY_SYMPHONY_II_MINUETTO";
		public const string leaderboard_lascia_chio_pianga__farinelli = "PLACEHOLDER_LEADERBOARD_LASCIA_CHIO_PIANGA__FARINELLI";
		public const string leaderboard_bach__minuet = "PLACEHOLDER_LEADERBOARD_BACH__MINUET";
		public const string leaderboard_swan_lake = "PLACEHOLDER_LEADERBOARD_SWAN_LAKE";
		public const string leaderboard_schumann__melody = "PLACEHOLDER_LEADERBOARD_SCHUMANN__MELODY";
		public const string leaderboard_mozart__rondo = "PLACEHOLDER_LEADERBOARD_MOZART__RONDO";
		public const string leaderboard_spider = "PLACEHOLDER_LEADERBOARD_SPIDER";
		public const string leaderboard_butterfly = "PLACEHOLDER_LEADERBOARD_BUTTERFLY";
		public const string leaderboard_hulala_polka = "PLACEHOLDER_LEADERBOARD_HULALA_POLKA";
		public const string leaderboard_little_song = "PLACEHOLDER_LEADERBOARD_LITTLE_SONG";
		public const string leaderboard_mozart__wiegenlied__k350 = "PLACEHOLDER_LEADERBOARD_MOZART__WIEGENLIED__K350";
		public const string leaderboard_silver_waves = "PLACEHOLDER_LEADERBOARD_SILVER_WAVES";
		public const string leaderboard_arirang = "PLACEHOLDER_LEADERBOARD_ARIRANG";
		public const string leaderboard_j_strauss_i__radetzky_march_op_228 = "PLACEHOLDER_LEADERBOARD_J_STRAUSS_I__RADETZKY_MARCH_OP_228";
		public const string leaderboard_like_an_apple_is_my_face = "PLACEHOLDER_LEADERBOARD_LIKE_AN_APPLE_IS_MY_FACE";
		public const string leaderboard_cancan = "PLACEHOLDER_LEADERBOARD_CANCAN";
		public const string achievement_total_50000_score = "PLACEHOLDER_ACHIEVEMENT_TOTAL_50000_SCORE";
		public const string leaderboard_impromptus = "PLACEHOLDER_LEADERBOARD_IMPROMPTUS";
		public const string leaderboard_ich_liebe_dich = "PLACEHOLDER_LEADERBOARD_ICH_LIEBE_DICH";
		public const string leaderboard_chopstics = "PLACEHOLDER_LEADERBOARD_CHOPSTICS";
		public const string leaderboard_forsythia = "PLACEHOLDER_LEADERBOARD_FORSYTHIA";
		public const string leaderboard_farewell_to_the_piano = "PLACEHOLDER_LEADERBOARD_FAREWELL_TO_THE_PIANO";
		public const string leaderboard_la_cucaracha = "PLACEHOLDER_LEADERBOARD_LA_CUCARACHA";
		public const string achievement_share_10 = "PLACEHOLDER_ACHIEVEMENT_SHARE_10";
		public const string leaderboard_nocturne = "PLACEHOLDER_LEADERBOARD_NOCTURNE";
		public const string leaderboard_gymnopedie_no1 = "PLACEHOLDER_LEADERBOARD_GYMNOPEDIE_NO1";
		public const string leaderboard_jjmoure__rondo = "PLACEHOLDER_LEADERBOARD_JJMOURE__RONDO";
		public const string leaderboard_the_song_of_chuckoo = "PLACEHOLDER_LEADERBOARD_THE_SONG_OF_CHUCKOO";
		public const string leaderboard_schrammel__wien_bleibt_wien = "PLACEHOLDER_LEADERBOARD_SCHRAMMEL__WIEN_BLEIBT_WIEN";
		public const string leaderboard_the_nutcracker = "PLACEHOLDER_LEADERBOARD_THE_NUTCRACKER";
		public const string leaderboard_yankee_doodle = "PLACEHOLDER_LEADERBOARD_YANKEE_DOODLE";
		public const string leaderboard_home_on_the_range = "PLACEHOLDER_LEADERBOARD_HOME_ON_THE_RANGE";
		public const string leaderboard_jingle_bells = "PLACEHOLDER_LEADERBOARD_JINGLE_BELLS";
		public const string leaderboard_marcia_trionfale__grand_march = "PLACEHOLDER_LEADERBOARD_MARCIA_TRIONFALE__GRAND_MARCH";
		public const string leaderboard_mozart_sonata_k331 = "PLACEHOLDER_LEADERBOARD_MOZART_SONATA_K331";
		public const string leaderboard_estudiantina_waltz = "PLACEHOLDER_LEADERBOARD_ESTUDIANTINA_WALTZ";
		public const string leaderboard_in_cottage_in_the_forest = "PLACEHOLDER_LEADERBOARD_IN_COTTAGE_IN_THE_FOREST";
		public const string leaderboard_beethoven__menuette_in_g_major = "PLACEHOLDER_LEADERBOARD_BEETHOVEN__MENUETTE_IN_G_MAJOR";
		public const string leaderboard_the_song_of_a_toreador_georges_bizet = "PLACEHOLDER_LEADERBOARD_THE_SONG_OF_A_TOREADOR_GEORGES_BIZET";
		public const string leaderboard_the_unfinished_symphony = "PLACEHOLDER_LEADERBOARD_THE_UNFINISHED_SYMPHONY";
		public const string achievement_total_10000_score = "PLACEHOLDER_ACHIEVEMENT_TOTAL_10000_SCORE";
		public const string leaderboard_animal_sounds = "PLACEHOLDER_LEADERBOARD_ANIMAL_SOUNDS";
		public const string leaderboard_three_bears = "PLACEHOLDER_LEADERBOARD_THREE_BEARS";
		public const string achievement_share_20 = "PLACEHOLDER_ACHIEVEMENT_SHARE_20";
		public const string leaderboard_der_lindenbaum = "PLACEHOLDER_LEADERBOARD_DER_LINDENBAUM";
		public const string achievement_level_10 = "PLACEHOLDER_ACHIEVEMENT_LEVEL_10";
		/// <summary>
		/// This member carries a _20 suffix and is a separate constant from
		/// leaderboard_christ_de_tru_gode_jesus__joy_of_mans_desiring. It holds its own distinct
		/// value, so code has to pick one of the two explicitly.
		/// </summary>
		public const string leaderboard_christ_de_tru_gode_jesus__joy_of_mans_desiring_20 = "PLACEHOLDER_LEADERBOARD_CHRIST_DE_TRU_GODE_JESUS__JOY_OF_MANS_DESIRING_20";
		public const string leaderboard_de_camptown_races = "PLACEHOLDER_LEADERBOARD_DE_CAMPTOWN_RACES";
		public const string leaderboard_alohaoe = "PLACEHOLDER_LEADERBOARD_ALOHAOE";
		public const string leaderboard_twinkle_twinkle_a_little_star = "PLACEHOLDER_LEADERBOARD_TWINKLE_TWINKLE_A_LITTLE_STAR";
		public const string leaderboard_schubert_march_of_military = "PLACEHOLDER_LEADERBOARD_SCHUBERT_MARCH_OF_MILITARY";
		public const string leaderboard_rossini__wilhelm_tell_overture = "PLACEHOLDER_LEADERBOARD_ROSSINI__WILHELM_TELL_OVERTURE";
		public const string leaderboard_marble_hall = "PLACEHOLDER_LEADERBOARD_MARBLE_HALL";
		public const string leaderboard_gavotte = "PLACEHOLDER_LEADERBOARD_GAVOTTE";
		public const string leaderboard_l_boccherini__minuet = "PLACEHOLDER_LEADERBOARD_L_BOCCHERINI__MINUET";
		public const string leaderboard_surprise_symphony = "PLACEHOLDER_LEADERBOARD_SURPRISE_SYMPHONY";
		public const string leaderboard_brahms_wiegenlied__op494 = "PLACEHOLDER_LEADERBOARD_BRAHMS_WIEGENLIED__OP494";
		public const string leaderboard_dream_of_love = "PLACEHOLDER_LEADERBOARD_DREAM_OF_LOVE";
		public const string leaderboard_home_sweet_home = "PLACEHOLDER_LEADERBOARD_HOME_SWEET_HOME";
		public const string leaderboard_swancarnival_of_animals = "PLACEHOLDER_LEADERBOARD_SWANCARNIVAL_OF_ANIMALS";
		public const string leaderboard_canon = "PLACEHOLDER_LEADERBOARD_CANON";
		public const string leaderboard_humoresque__dvorak = "PLACEHOLDER_LEADERBOARD_HUMORESQUE__DVORAK";
		public const string leaderboard_wedding_march = "PLACEHOLDER_LEADERBOARD_WEDDING_MARCH";
		/// <summary>
		/// This is the last member. Nothing in the class lists or enumerates its constants, so a
		/// newly added identifier is used only where code names it directly. A value removed here
		/// causes compile errors in every caller that still names it.
		/// </summary>
		public const string leaderboard_the_childrens_carnival = "PLACEHOLDER_LEADERBOARD_THE_CHILDRENS_CARNIVAL";
	}
}
