/*
 * Looks up interface strings in a fixed table with one row per WhatText value and one column per
 * language. The column is chosen by Settings.language, which LanguageManager sets from the device
 * language. SetText overwrites one entry in place, and because the table is static, every later
 * GetText call sees the change.
 */
using UnityEngine;

public static class Texts {
	/// <summary>
	/// Row order must follow WhatText's numbering and column order must follow Language's, with
	/// English first and Russian second in each row. An index beyond the table throws
	/// IndexOutOfRangeException.
	/// </summary>
	private static string[,] value = new string[,] {{"New game", "Новая игра"}, {"Load game", "Загрузить игру"}, {"Help", "Помощь"}, 
									{"Saved", "Сохранено"}, {"Save again?", "Пересохранить?"}, {"No space", "Нет места"}, 
									{"Are you sure you want to exit?", "Вы точно хотите выйти?"}, {"Enter game name", "Введите название игры"}, 
									{"Good score", "Хороший счет"}, {"Try more", "Попробуйте еще"}, {"New game?", "Начать новую игру?"}, 
									{"Top 10", "Топ 10"}, {"Score:", "Счет:"}, {"Bonus", "Бонус"}, 
									{"New high score!", "Новый рекорд!"}, {"Your score", "Ваш счет"}, {"High score", "Рекорд"}, 
									{"Enter your name", "Введите ваше имя"}, {"1 player", "1 игрок"}, 
									{"LAN", "Локальная сеть"}, {"Your IP:", "Ваш IP:"}, {"Waiting second player...", "Ждем второго игрока..."}, 
									{"Enter second player's IP", "Введите IP второго игрока"}, {"Connect", "Подключиться"}, 
									{"Create game", "Создать игру"}, {"Connection error", "Ошибка подключения"}, {"Enter correctly IP", "Введите правильный IP"}, 
									{"Start server error", "Ошибка создание сервера"}, 
                                    {"Turn on wifi", "Включите wifi"}, {"Go!", "Начали!"}, 
                                    {"Disconnected", "Потеряно соединение"}, {"You", "Вы"}, {"Opponent", "Противник"}, 
                                    {"You won!", "Вы победили!"}, {"You lost!", "Вы проиграли!"}, {"YES", "ДА"}, {"NO", "НЕТ"}, {"Rate us", "Хотите оценить\nэто приложение?"},
                                    {"Opponent got rid of half tiles!", "Противник разобрал половину костяшек!"}, {"Opponent almost played mahjong solitaire!\nHurry up!", "Противник почти разложил пасьянс! \nБыстрее!"}, 
                                    {"Opponent is about to play mahjong solitaire.\nHurry up!", "Противник вот вот соберет пасьянс!\nБыстрее!"}, {"Moves", "Ходы"}};
	public static string GetText(WhatText what) {
		return value[(int) what, (int) Settings.language];
	}
	/// <summary>
	/// Changes are not persisted: the table is rebuilt from this literal each time the program
	/// starts.
	/// </summary>
	public static void SetText(WhatText what, Language lang, string text) {
		value[(int) what, (int) lang] = text;
	}
}
