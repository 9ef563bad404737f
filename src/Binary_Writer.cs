/*
 * Writes the Russian and English help texts into two files in the persistent data folder when the
 * scene starts. Each file name is the persistent data path plus "/help." plus a Language value.
 * Each file holds a single string written by BinaryWriter, so it carries a length prefix and has
 * to be read back with BinaryReader.ReadString. The Russian file is written first, then the same
 * writer variable is reused for the English one.
 */
using UnityEngine;
using System.IO;

public class Binary_Writer : MonoBehaviour
{
    /// <summary>
    /// When true, both files are rewritten on every start, even if they already exist.
    /// </summary>
    public bool resave = false;

    void Start()
    {
        var fileName = Application.persistentDataPath + "/help." + Language.Russian;

        // The work is skipped only when resave is off and both files already exist; if either file
        // is absent, both are written again.
        if (!resave)
            if (File.Exists(fileName))
                if (File.Exists(Application.persistentDataPath + "/help." + Language.English))
                    return;

        var str = string.Empty;

        str += "Пасьянс маджонг —\nнастольная игра для\nодного человека,";
		str += " по\nструктуре и игровому\nпроцессу похожа на\nкарточный";
		str += " пасьянс,\nиграется с помощью\nнабора фишек азиатской";
		str += "\nазартной игры маджонг.\nОн содержит 144 фишки\nтрёх видов:";
		str += "\nмасти, козыри и цветы.\n\n";
        str += "\tТри масти — Точки,\nБамбуки и Символы,\nнумерованные от одного\nдо";
		str += " девяти по 4 шт.\nкаждого вида.\n";
		// The %-prefixed markers between sections are written verbatim as part of the text;
		// nothing here interprets them.
		str += "%a\n";
        str += "\tЧетыре Ветра —\nВосточный, Южный,\nЗападный и Северный\nпо";
		str += " 4 шт. каждого вида.\n";
		str += "%b\n";
        str += "\tТри Дракона — Красный,\nЗелёный и Белый\nпо 4 шт. каждого вида.\n";
		str += "%c\n";
        str += "\tЦветы по 1 шт. — слива,\nорхидея, хризантема\nи бамбук.\n";
		str += "%d\n";
        str += "\tВремена года по 1 шт. —\nвесна, лето, зима\nи осень.\n";
		str += "%e\n";
        str += "Правила:\n";
        str += "\tФишки перемешиваются\nи случайным образом";
		str += "\nскладываются в\nмногослойную фигуру.\n";
        str += "\tЦель игры — разобрать\nпостроенную фигуру,\nудаляя за один ход";
		str += "\nдве одинаковые\nнезаблокированные фишки.\n";
        str += "\tФишка считается\nнезаблокированной, если\nна ней не лежит";
		str += "\nникакая фишка, и свободна\nлевая либо правая\nсторона.\n";
        str += "\tОдинаковыми считаются\nфишки точек, символов\nи бамбуков одной";
		str += "\nмасти и достоинства,\nодинаковые драконы\nи ветра. Все четыре";
		str += "\nфишки-цветка считаются\nодинаковыми, то же самое\nверно для времён года.";
		

		// Close flushes the data and releases the file before the path variable is pointed at the
		// English file.
		BinaryWriter writer = new BinaryWriter(File.OpenWrite(fileName));
		writer.Write(str);
		writer.Close();

		fileName = Application.persistentDataPath + "/help." + Language.English;

		// The English text keeps the same five markers in the same order as the Russian one.
		str = string.Empty;

		str += "Mahjong is a board\ngame for 1 player\nthat is similar to cards";
		str += "\nsolitaire by structure\nand game process.\nIt is played with";
		str += "\nset of dibs.\nAsian game mahjong";
		str += "\nconsists of 144 dibs\nof 3 types:\nsuits, trumps and flowers.\n";
		str += "\t3 suits – Dots,\nBamboos and Symbols,\nthey are numbered\nfrom ";
		str += "1 to 9\n4 dibs of each type.\n";
		str += "%a\n";
		str += "\t4 Winds – Eastern,\nSouthern, Western\nand Northern. 4 dibs\nof ";
		str += "each type.\n";
		str += "%b\n";
		str += "\t3 Dragons – Red,\nGreen and White.\n4 dibs of each type.\n";
		str += "%c\n";
		str += "\tFlowers by 1 type – prune,\norchid, chrysanthemum\nand bamboo.\n";
		str += "%d\n";
		str += "\tSeasons by 1 type –\nspring, summer,\nwinter and autumn.\n";
		str += "%e\n";
		str += "Rules:\n";
		str += "\tDibs are being mixed\nand randomly put in";
		str += "\nmultilayered figure\n";
		str += "\tGame goal – Pull down\na figure by deleting\n2 similar unblocked";
		str += "\ndibs in one step.\n";
		str += "\tDib is not blocked if\nthere is no other dib\nabove it and left or";
		str += "\nright sides are free.\n";
		str += "\tSimilar are those dibs\ndots, symbols and\nbamboos, which are";
		str += "\nof the same suit and\nvalue, same dragons\nand winds. All 4";
		str += "\nflower dibs and\nseasons are\nconsidered to be alike.";


		writer = new BinaryWriter(File.OpenWrite(fileName));
		writer.Write(str);
		writer.Close();
   }
}
