/*
 * Puts localized text on a group of TextMesh labels. A language code and a phrase number pick one
 * string from that language's switch and write it to the matching label. Awake loads both values
 * from PlayerPrefs, renders the saved number once, then steps the shared frase field through the
 * menu-label numbers so each menu label is filled in the current language. Frases reads only the
 * fields idioma and frase, so a caller must set both before calling it, and frase keeps the last
 * number rendered.
 */
using UnityEngine;
/// <summary>
/// Keeps no strings in the scene itself. Every label it drives must be assigned in the Inspector
/// for each number that reaches it.
/// </summary>
public class Textos : MonoBehaviour {

	/// <summary>
	/// Language code matched by exact, case-sensitive equality against ES, EN, RU and CH. Any other
	/// value, lower case included, makes Frases write nothing at all.
	/// </summary>
	public string idioma = "ES";
	/// <summary>
	/// Phrase number that picks the string. 1 to 37 are level titles, 50 to 56 are menu labels, 57
	/// to 59 are tutorial lines, and 60 is a question written into texto. Any other value matches
	/// no case.
	/// </summary>
	public int frase = 1;
	/// <summary>
	/// Receives the level title for 1 to 37 and also the case 60 question, so whichever of those
	/// ran last is what stays visible.
	/// </summary>
	public TextMesh texto;
	/// <summary>
	/// Written alongside texto for 1 to 37 as a prefix plus the number. ES uses its own prefix, EN
	/// and RU share the English one, and CH has its own.
	/// </summary>
	public TextMesh Nivel;//nivel
	public TextMesh Contactar;//menu
	public TextMesh Creditos;
	public TextMesh Configuracion;
	public TextMesh Sonido;
	public TextMesh Idioma;
	public TextMesh ReinicarPartida;
	public TextMesh EstasSeguro;
	/// <summary>
	/// Shared by cases 57, 58 and 59. Each call replaces the previous text, so only the last
	/// tutorial number rendered remains on screen.
	/// </summary>
	public TextMesh Tutorial;//tutorial
	/// <summary>
	/// Unity runs Awake when the component loads and before Start, so the labels already carry the
	/// saved language before the first frame is drawn.
	/// </summary>
	public void Awake(){
		// With no saved key, the public default from the Inspector is kept.
		idioma = PlayerPrefs.GetString ("IDIOMA", idioma);
		// GetInt returns 0 when the key is missing, and 0 matches no case, so texto and Nivel then
		// keep the text the scene gave them. Example: a saved 12 with EN writes Love to texto and
		// Level 12 to Nivel.
		frase = PlayerPrefs.GetInt ("frase");
		// Renders the saved number first. The loop below overwrites frase, so this call has to
		// come before it or the saved number is lost.
		Frases ();
		// i runs from 50 through 56, one call per menu label. The bound excludes 57, so the
		// Tutorial label is not written here. After the loop frase holds 56, not the saved value.
		for (int i=50; i<57; i++) {
			// Frases takes its input only from the field, not from an argument, so the loop has to
			// set frase before each call.
			frase = i;
			Frases ();
		}
		}		

	/// <summary>
	/// Four separate if blocks test idioma in turn. Because the codes differ, at most one block
	/// runs, and its switch on frase writes one or two TextMesh.text values. Nothing is returned
	/// and no state other than label text changes. Each case touches only the labels it writes, so
	/// a label left unassigned fails only when its own number is rendered, as a null reference on
	/// that assignment.
	/// </summary>
	public void Frases(){
		// Spanish block. The other three blocks repeat the same case numbers and write to the same
		// labels, so adding a number means adding a case to every block.
		if (idioma == "ES") {
			switch (frase) {
			case 1:
				texto.text = "Renacimiento";
				// Concatenating an int gives its decimal digits. For example, frase 7 in this
				// block produces Nivel 7.
				Nivel.text = "Nivel " + frase;
				break;
			case 2:
				texto.text = "Duelo";
				Nivel.text = "Nivel " + frase;
				break;
			case 3:
				texto.text = "Negociaciones";
				Nivel.text = "Nivel " + frase;
				break;
			case 4:
				texto.text = "Persecución";
				Nivel.text = "Nivel " + frase;
				break;
			case 5:
				texto.text = "Estrategia";
				Nivel.text = "Nivel " + frase;
				break;
			case 6:
				texto.text = "Florecer";
				Nivel.text = "Nivel " + frase;
				break;
			case 7:
				texto.text = "Nublado";
				Nivel.text = "Nivel " + frase;
				break;
			case 8:
				texto.text = "Mirada";
				Nivel.text = "Nivel " + frase;
				break;
			case 9:
				texto.text = "Contacto";
				Nivel.text = "Nivel " + frase;
				break;
			case 10:
				texto.text = "Sospechas";
				Nivel.text = "Nivel " + frase;
				break;
			case 11:
				texto.text = "Asalto";
				Nivel.text = "Nivel " + frase;
				break;
			case 12:
				texto.text = "Enamoramiento";
				Nivel.text = "Nivel " + frase;
				break;
			case 13:
				texto.text = "Declaración";
				Nivel.text = "Nivel " + frase;
				break;
			case 14:
				texto.text = "Amigos";
				Nivel.text = "Nivel " + frase;
				break;
			case 15:
				texto.text = "Apuesta";
				Nivel.text = "Nivel " + frase;
				break;
			case 16:
				texto.text = "Decisión";
				Nivel.text = "Nivel " + frase;
				break;
			case 17:
				texto.text = "Ejecución";
				Nivel.text = "Nivel " + frase;
				break;
			case 18:
				texto.text = " Compañeros ";
				Nivel.text = "Nivel " + frase;
				break;
			case 19:
				texto.text = "Complicación";
				Nivel.text = "Nivel " + frase;
				break;
			case 20:
				texto.text = "Improvisación";
				Nivel.text = "Nivel " + frase;
				break;
			case 21:
				texto.text = "Actividad";
				Nivel.text = "Nivel " + frase;
				break;
			case 22:
				texto.text = "Inducción";
				Nivel.text = "Nivel " + frase;
				break;
			case 23:
				texto.text = "Frenesí";
				Nivel.text = "Nivel " + frase;
				break;
			case 24:
				texto.text = "Resurrección";
				Nivel.text = "Nivel " + frase;
				break;
			case 25:
				texto.text = "Silencio";
				Nivel.text = "Nivel " + frase;
				break;
			case 26:
				texto.text = "Regeneración";
				Nivel.text = "Nivel " + frase;
				break;
			case 27:
				texto.text = "Secuestro";
				Nivel.text = "Nivel " + frase;
				break;
			case 28:
				texto.text = "Impaciencia";
				Nivel.text = "Nivel " + frase;
				break;
			case 29:
				texto.text = "Padre";
				Nivel.text = "Nivel " + frase;
				break;
			case 30:
				texto.text = "Justicia";
				Nivel.text = "Nivel " + frase;
				break;
			case 31:
				texto.text = "Traspaso";
				Nivel.text = "Nivel " + frase;
				break;
			case 32:
				texto.text = "Selección";
				Nivel.text = "Nivel " + frase;
				break;
			case 33:
				texto.text = "Desprecio";
				Nivel.text = "Nivel " + frase;
				break;
			case 34:
				texto.text = "Acecho";
				Nivel.text = "Nivel " + frase;
				break;
			case 35:
				texto.text = "Malicia";
				Nivel.text = "Nivel " + frase;
				break;
			case 36:
				// Case 36 uses the same literal title in every language block.
				texto.text = "1.28";
				Nivel.text = "Nivel " + frase;
				break;
			case 37:
				texto.text = "Nuevo Mundo";
				Nivel.text = "Nivel " + frase;
				break;

			// Menu numbers start at 50. Numbers 38 to 49 therefore fall to default and change
			// nothing.
			case 50:
				Contactar.text = "CONTACTAR";
				break;
			case 51:
				Creditos.text = "CREDITOS";
				break;
			case 52:
				Configuracion.text = "CONFIGURACION";
				break;
			case 53:
				Sonido.text = "SONIDO";
				break;
			case 54:
				Idioma.text = "IDIOMA";
				break;
			case 55:
				// The label field is ReinicarPartida, but the text shown is the delete-data
				// wording. Rename one or the other only with the scene wiring in mind.
				ReinicarPartida.text = "BORRAR DATOS";
				break;
			case 56:
				EstasSeguro.text = "ESTAS SEGURO";
				break;
			case 57:
				// The \n escape breaks the tutorial text onto two lines inside the TextMesh.
				Tutorial.text = "Este eres tú,\nte mueves con la gravedad";
				break;
		    case 58:
				Tutorial.text = "Y este es tu objetivo,\ndebes de llegar ahí";
				break;
			case 59:
				Tutorial.text = "Gira el cubo a la\ndireccion que quieras caer";
				break;
			case 60:
				// Case 60 reuses texto, so it replaces any level title currently shown there, and
				// a later title replaces it in turn.
				texto.text = "¿SALIR?";
				break;
			// Unmatched numbers leave every label as it was rather than clearing it.
			default:
				break;
			}
		}
		// A plain if rather than else if. The blocks are exclusive only because idioma cannot
		// equal two codes at once.
		if (idioma == "EN") {
			switch (frase) {
			case 1:
				texto.text = "Rebirth";
				// The English prefix, the same one RU uses below.
				Nivel.text = "Level " + frase;
				break;
			case 2:
				texto.text ="Confrontation";
				Nivel.text =  "Level " + frase;
				break;
			case 3:
				texto.text = "Dealings";
				Nivel.text = "Level " + frase;
				break;
			case 4:
				texto.text = "Pursuit";
				Nivel.text = "Level " + frase;
				break;
			case 5:
				texto.text = "Tactics";
				Nivel.text = "Level " + frase;
				break;
			case 6:
				texto.text = "Unraveling";
				Nivel.text = "Level " + frase;
				break;
			case 7:
				texto.text = "Overcast";
				Nivel.text = "Level " + frase;
				break;
			case 8:
				texto.text = "Glare";
				Nivel.text = "Level " + frase;
				break;
			case 9:
				texto.text = "Encounter";
				Nivel.text = "Level " + frase;
				break;
			case 10:
				texto.text = "Doubt";
				Nivel.text = "Level " + frase;
				break;
			case 11:
				texto.text ="Assault";
				Nivel.text = "Level " + frase;
				break;
			case 12:
				texto.text = "Love";
				Nivel.text ="Level " + frase;
				break;
			case 13:
				texto.text = "Confession";
				Nivel.text = "Level " + frase;
				break;
			case 14:
				texto.text = "Friend";
				Nivel.text ="Level " + frase;
				break;
			case 15:
				texto.text = "Wager";
				Nivel.text = "Level " + frase;
				break;
			case 16:
				texto.text = "Decision";
				Nivel.text = "Level " + frase;
				break;
			case 17:
				texto.text = "Execution";
				Nivel.text =  "Level " + frase;
				break;
			case 18:
				texto.text ="Ally";
				Nivel.text = "Level " + frase;
				break;
			case 19:
				texto.text = "Complication";
				Nivel.text = "Level " + frase;
				break;
			case 20:
				texto.text = "Makeshift";
				Nivel.text = "Level " + frase;
				break;
			case 21:
				texto.text = "Performance";
				Nivel.text = "Level " + frase;
				break;
			case 22:
				texto.text = "Guidance";
				Nivel.text = "Level " + frase;
				break;
			case 23:
				texto.text = "Frenzy";
				Nivel.text = "Level " + frase;
				break;
			case 24:
				texto.text = "Revival";
				Nivel.text = "Level " + frase;
				break;
			case 25:
				texto.text ="Silence";
				Nivel.text = "Level " + frase;
				break;
			case 26:
				texto.text = "Renewal";
				Nivel.text = "Level " + frase;
				break;
			case 27:
				texto.text =  "Abduction";
				Nivel.text = "Level " + frase;
				break;
			case 28:
				texto.text = "Impatience";
				Nivel.text = "Level " + frase;
				break;
			case 29:
				texto.text = "Father";
				Nivel.text = "Level " + frase;
				break;
			case 30:
				texto.text = "Justice";
				Nivel.text = "Level " + frase;
				break;
			case 31:
				texto.text =   "Transfer";
				Nivel.text = "Level " + frase;
				break;
			case 32:
				texto.text ="Selection";
				Nivel.text = "Level " + frase;
				break;
			case 33:
				texto.text ="Scorn";
				Nivel.text = "Level " + frase;
				break;
			case 34:
				texto.text ="Vigilance";
				Nivel.text = "Level " + frase;
				break;
			case 35:
				texto.text =  "Malice";
				Nivel.text =  "Level " + frase;
				break;
			case 36:
				texto.text =  "1.28";
				Nivel.text =  "Level " + frase;
				break;
			case 37:
				texto.text =   "New World";
				Nivel.text = "Level " + frase;
				break;

			// English menu labels are upper case to match the Spanish ones. RU case 50 below is
			// the one lower-case exception among the menu labels.
			case 50:
				Contactar.text = "CONTACT";
				break;
			case 51:
				Creditos.text = "CREDITS";
				break;
			case 52:
				Configuracion.text = "CONFIGURATION";
				break;
			case 53:
				Sonido.text = "SOUND";
				break;
			case 54:
				Idioma.text  = "LANGUAGE";
				break;
			case 55:
				ReinicarPartida.text = "DELETE DATA";
				break;
			case 56:
				EstasSeguro.text = "ARE YOU SURE";
				break;
			// The tutorial lines from 57 to 59 mirror the Spanish ones, each with a single line
			// break.
			case 57:
				Tutorial.text = "This is you,\nyou move with gravity";
				break;
			case 58:
				Tutorial.text = "And this is your goal,\nyou must get there";
				break;
			case 59:
				Tutorial.text = "Turn the cube to\nthe direction you want to fall";
				break;
			case 60:
				texto.text = "GET OUT?";
				break;
			default:
				break;
			}
		}
		// Russian block. The titles are in Russian, but the level number keeps the English prefix
		// from the EN block.
		if (idioma == "RU") {
			switch (frase) {
			case 1:
				texto.text = "Перерождение";
				// Same prefix and concatenation as EN, so frase 3 here shows Level 3 under a
				// Russian title.
				Nivel.text =  "Level " + frase;
				break;
			case 2:
				texto.text = "Конфронтация";
				Nivel.text =  "Level " + frase;
				break;
			case 3:
				texto.text = "Сделка";
				Nivel.text =  "Level " + frase;
				break;
			case 4:
				texto.text = "Преследование";
				Nivel.text =  "Level " + frase;
				break;
			case 5:
				texto.text = "Тактика";
				Nivel.text =  "Level " + frase;
				break;
			case 6:
				texto.text = "Разрыв";
				Nivel.text =  "Level " + frase;
				break;
			case 7:
				texto.text = "Облачное небо";
				Nivel.text =  "Level " + frase;
				break;
			case 8:
				texto.text = "Взгляд";
				Nivel.text =  "Level " + frase;
				break;
			case 9:
				texto.text = "Контакт";
				Nivel.text =  "Level " + frase;
				break;
			case 10:
				texto.text = "Подозрение";
				Nivel.text =  "Level " + frase;
				break;
			case 11:
				texto.text = "Вторжение";
				Nivel.text =  "Level " + frase;
				break;
			case 12:
				texto.text = "Любовь";
				Nivel.text =  "Level " + frase;
				break;
			case 13:
				texto.text = "Признание";
				Nivel.text =  "Level " + frase;
				break;
			case 14:
				texto.text = "Друг";
				Nivel.text =  "Level " + frase;
				break;
			case 15:
				texto.text = "Игра";
				Nivel.text =  "Level " + frase;
				break;
			case 16:
				texto.text = "Решение";
				Nivel.text =  "Level " + frase;
				break;
			case 17:
				texto.text = "Казнь";
				Nivel.text =  "Level " + frase;
				break;
			case 18:
				texto.text = "Компаньон";
				Nivel.text =  "Level " + frase;
				break;
			case 19:
				texto.text = "Мацуда";
				Nivel.text =  "Level " + frase;
				break;
			case 20:
				texto.text = "Замена";
				Nivel.text =  "Level " + frase;
				break;
			case 21:
				texto.text = "Участие";
				Nivel.text =  "Level " + frase;
				break;
			case 22:
				texto.text = "Управление";
				Nivel.text =  "Level " + frase;
				break;
			case 23:
				texto.text = "Мания";
				Nivel.text =  "Level " + frase;
				break;
			case 24:
				texto.text = "Возрождение";
				Nivel.text =  "Level " + frase;
				break;
			case 25:
				texto.text = "Тишина";
				Nivel.text =  "Level " + frase;
				break;
			case 26:
				texto.text = "Воспроизведение";
				Nivel.text =  "Level " + frase;
				break;
			case 27:
				texto.text = "Похищение";
				Nivel.text =  "Level " + frase;
				break;
			case 28:
				texto.text = "Нетерпение";
				Nivel.text =  "Level " + frase;
				break;
			case 29:
				texto.text = "Отец";
				Nivel.text =  "Level " + frase;
				break;
			case 30:
				texto.text = "Справедливость";
				Nivel.text =  "Level " + frase;
				break;
			case 31:
				texto.text = "Передача";
				Nivel.text =  "Level " + frase;
				break;
			case 32:
				texto.text = "Выбор";
				Nivel.text =  "Level " + frase;
				break;
			case 33:
				texto.text = "Насмешка";
				Nivel.text =  "Level " + frase;
				break;
			case 34:
				texto.text = "Осторожность";
				Nivel.text =  "Level " + frase;
				break;
			case 35:
				texto.text = "Преступное";
				Nivel.text =  "Level " + frase;
				break;
			case 36:
				texto.text = "1.28";
				Nivel.text =  "Level " + frase;
				break;
			case 37:
				texto.text = "Новый мир";
				Nivel.text =  "Level " + frase;
				break;

			// Menu cases 50 to 56 write the same labels as in the other languages, so Awake fills
			// them here exactly as it does for ES.
			case 50:
				Contactar.text = "контакт";
				break;
			case 51:
				Creditos.text ="КРЕДИТЫ";
				break;
			case 52:
				Configuracion.text = "КОНФИГУРАЦИИ";
				break;
			case 53:
				Sonido.text = "Музыка";
				break;
			case 54:
				Idioma.text = "ЯЗЫК";
				break;
			case 55:
				ReinicarPartida.text = "УДАЛИТЬ ДАННЫЕ";
				break;
			case 56:
				EstasSeguro.text = "ТЫ УВЕРЕН";
				break;
			case 57:
				// Like the other blocks, these tutorial strings rely on \n to split across two
				// lines.
				Tutorial.text = "Это вы, вы двигаетесь\nс силой тяжести";
				break;
			case 58:
				Tutorial.text = "AВы должны\nтуда добраться";
				break;
			case 59:
				Tutorial.text = "Поверните куб в направлении,\nв котором вы хотите упасть";
				break;
			case 60:
				texto.text = "ВЫХОД...";
				break;
			default:
				break;
			}
		}
		// Chinese block. It uses its own prefix for the level number and the same case numbers as
		// the others.
		if (idioma == "CH") {
			switch (frase) {
			case 1:
				texto.text = "新生";
				// The prefix ends with a space before the number, matching the other blocks, so
				// frase 5 appears as the prefix, a space, then 5.
				Nivel.text =  "水平 " + frase;
				break;
			case 2:
				texto.text = "對決";
				Nivel.text =  "水平 " + frase;
				break;
			case 3:
				texto.text = "交易";
				Nivel.text =  "水平 " + frase;
				break;
			case 4:
				texto.text = "追蹤";
				Nivel.text =  "水平 " + frase;
				break;
			case 5:
				texto.text = "策略";
				Nivel.text =  "水平 " + frase;
				break;
			case 6:
				texto.text = "破綻";
				Nivel.text =  "水平 " + frase;
				break;
			case 7:
				texto.text = "陰天";
				Nivel.text =  "水平 " + frase;
				break;
			case 8:
				texto.text = "視線";
				Nivel.text =  "水平 " + frase;
				break;
			case 9:
				texto.text = "接觸";
				Nivel.text =  "水平 " + frase;
				break;
			case 10:
				texto.text = "疑惑";
				Nivel.text =  "水平 " + frase;
				break;
			case 11:
				texto.text = "突入";
				Nivel.text =  "水平 " + frase;
				break;
			case 12:
				texto.text = "戀心";
				Nivel.text =  "水平 " + frase;
				break;
			case 13:
				texto.text = "告白";
				Nivel.text =  "水平 " + frase;
				break;
			case 14:
				texto.text = "朋友";
				Nivel.text =  "水平 " + frase;
				break;
			case 15:
				texto.text = "賭博";
				Nivel.text =  "水平 " + frase;
				break;
			case 16:
				texto.text = "決斷";
				Nivel.text =  "水平 " + frase;
				break;
			case 17:
				texto.text = "執行";
				Nivel.text =  "水平 " + frase;
				break;
			case 18:
				texto.text = "同伴";
				Nivel.text =  "水平 " + frase;
				break;
			case 19:
				texto.text = "松田";
				Nivel.text =  "水平 " + frase;
				break;
			case 20:
				texto.text = "姑息";
				Nivel.text =  "水平 " + frase;
				break;
			case 21:
				texto.text = "活躍";
				Nivel.text =  "水平 " + frase;
				break;
			case 22:
				texto.text = "誘導";
				Nivel.text =  "水平 " + frase;
				break;
			case 23:
				texto.text = "狂騷";
				Nivel.text =  "水平 " + frase;
				break;
			case 24:
				texto.text = "復活";
				Nivel.text =  "水平 " + frase;
				break;
			case 25:
				texto.text = "沉默";
				Nivel.text =  "水平 " + frase;
				break;
			case 26:
				texto.text = "再生";
				Nivel.text =  "水平 " + frase;
				break;
			case 27:
				texto.text = "綁架";
				Nivel.text =  "水平 " + frase;
				break;
			case 28:
				texto.text = "焦躁";
				Nivel.text =  "水平 " + frase;
				break;
			case 29:
				texto.text = "父親";
				Nivel.text =  "水平 " + frase;
				break;
			case 30:
				texto.text = "正義";
				Nivel.text =  "水平 " + frase;
				break;
			case 31:
				texto.text = "轉讓";
				Nivel.text =  "水平 " + frase;
				break;
			case 32:
				texto.text = "選擇";
				Nivel.text =  "水平 " + frase;
				break;
			case 33:
				texto.text = "嘲笑";
				Nivel.text =  "水平 " + frase;
				break;
			case 34:
				texto.text = "虎視";
				Nivel.text =  "水平 " + frase;
				break;
			case 35:
				texto.text = "殺意";
				Nivel.text =  "水平 " + frase;
				break;
			case 36:
				texto.text = "1.28";
				Nivel.text =  "水平 " + frase;
				break;
			case 37:
				texto.text = "新世界";
				Nivel.text =  "水平 " + frase;
				break;

			// Menu labels for CH, reached through Awake's loop from 50 to 56 like every other
			// language.
			case 50:
				Contactar.text = "联系";
				break;
			case 51:
				Creditos.text ="学分";
				break;
			case 52:
				Configuracion.text = "组态";
				break;
			case 53:
				Sonido.text = "声音";
				break;
			case 54:
				Idioma.text = "语言";
				break;
			case 55:
				ReinicarPartida.text = "删除数据";
				break;
			case 56:
				EstasSeguro.text = "你确定";
				break;
			case 57:
				// Unlike the other blocks, the CH tutorial texts contain no \n, so each renders on
				// a single line.
				Tutorial.text = "这是你，你移动重力";
				break;
			case 58:
				Tutorial.text = "你必须到达那里";
				break;
			case 59:
				Tutorial.text = "把立方体转向你想要的方向";
				break;
			case 60:
				// As in every block, 60 writes to texto rather than to a dedicated label.
				texto.text = "出口...";
				break;
			default:
				break;
			}
		}
	}

}
