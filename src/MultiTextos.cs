/*
 * Looks up UI text by number in one of eight languages. Each language is one string literal of
 * phrases separated by '|'. GetText reads the language code stored under the PlayerPrefs key
 * "IDIOMA", splits the matching literal, keeps the array in Resultado and returns the element at
 * the requested index. A phrase number means only a position in the split result, so it picks the
 * same slot in every language only while each literal keeps its phrases in the same order. Nothing
 * else carries over between calls.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Has no Unity callbacks of its own; callers need a reference to this component and call GetText
/// whenever they need a phrase.
/// </summary>
public class MultiTextos : MonoBehaviour
{
    /// <summary>
    /// Holds the split array from the most recent GetText call. It is replaced only when the stored
    /// language code matches one of the eight branches. An unmatched code therefore leaves the
    /// previous language's array in place, and before any match it is still null.
    /// </summary>
    string[] Resultado;

    /// <summary>
    /// Every literal starts with '|', so splitting yields an empty string at index 0 and the first
    /// phrase at index 1. For example, index 1 is "CONTACTAR", index 7 is "¿ESTÁS SEGURO/A?" and
    /// index 11 is "¿SALIR?". Each concatenated piece also begins with '|', giving exactly one
    /// separator between pieces. If a piece lacked it, the last phrase of one piece and the first
    /// of the next would merge into one element and shift every later index. The \n escapes become
    /// real line breaks inside the phrase.
    /// </summary>
    string Spanish = "|CONTACTAR|CREDITOS|CONFIGURACIÓN|SONIDO|IDIOMA|BORRAR DATOS|¿ESTÁS SEGURO/A?" +
        "|Este eres tú,\nte mueves con la gravedad|Y este es tu objetivo,\ndebes de llegar ahí|Gira el cubo a la \n direccion que quieras caer|¿SALIR?" +
        "|INICIO|Duelo|Negociaciones|Persecución|Estrategia|Florecer|Nublado|OBSERVACIÓN|Contacto|Sospechas|Asalto|Enamoramiento|Declaración|REALIDAD|Apuesta|Decisión|Ejecución|INVESTIGACIÓN|Complicación|Improvisación|Actividad|Inducción|Frenesí|Resurrección|Silencio|Impaciencia|CUESTA|FINAL|SATISFACCIÓN|19.2" +
        "|Cargando|USUARIO|CONTRASEÑA|INICIAR SESION|¿Recuperar contraseña?|REGISTRARSE|Recordar cuenta|BLOQUE DEL MES|Recuperar Cuenta|Enviar correo" +
        "|JUGAR RETO|ATENCION,\n SOLO TIENES UN INTENTO|Juega para clasificarte" +
        "|Nivel|TIEMPO RESTANTE|DATOS INCORRECTOS|Error de conexión|BIENVENIDO/A|Correo no valido|Faltan datos|Contraseña corta|usuario muy largo|usuario muy corto|No puedes crear mas cuentas|El usuario ya existe|Revisa tu correo electronico|Este correo no existe|ERROR|MENSAJE ENVIADO" +
        "|LOCURA|IRREAL|PARANOIA|ALUCINACIÓN|APARIENCIA|ESPEJISMO|DELIRIO|UTOPÍA|SILENCIO x2|ÉXTASIS" +
        "|¡HOLA!\n\nBIENVENIDO A GRAVITY BLOCK...|...ESTÁS A PUNTO DE EMPEZAR UN PUZZLE ORIGINAL..|...LLENO DE SENTIMIENTOS ENCONTRADOS...|...BUENA SUERTE EN TU VIAJE" +
        "|¡COMENCEMOS!|DIAMANTES|DESBLOQUEAR POR|QUITAR PUBLICIDAD|¡TOCA LA RULETA PARA GANAR PREMIOS!|Vuelve a probar en:|Debes de estar conectado a internet para jugar" +
        "|MIRAR PUBLICIDAD|GRATIS|¡GIRAR!|¡DIAMANTES GRATIS!|Ya puedes volver a girar la ruleta" +
        "|¿TE ESTÁ GUSTANDO?|¡PUNTUAR!|DESPUES|¡GENIAL!|¡PUNTUA CON 5 ESTRELLAS Y LLEVATE 100 DIAMANTES GRATIS!|Gracias! Tu opinion es muy importante, disfruta de tus 100 diamantes|Vaya, no se ha detectado la puntuacion, por favor vuelve a intentarlo mas tarde|REINTENTAR" +
        "|DESDE TU POSICION ESTAS A {0} MOVIMIENTOS DE RESOLVER EL PUZZLE|ELIGE LA AYUDA QUE PREFIERAS|AVANZA 3 PASOS|DESDE TU POSICION, AVANZA HASTA LA MITAD DE LA META ({0} pasos)|RESUELVE EL NIVEL|AGUA|ACERO|FUEGO|INSANO|LA AYUDA {0} NO ESTÁ DISPONIBLE EN ESTE NIVEL" +
        "|COMPRAS RESTAURADAS|CON ÉXITO|NO TENDRAS MÁS ANUNCIOS|COMPRA REALIZADA CON ÉXITO|¡VAYA!|Nuevo mundo desbloqueado|NECESITAS MÁS DIAMANTES|No puedes usar las ayudas aquí|Puedes omitir este nivel gratis";
    

    /// <summary>
    /// Positions match the Spanish literal at the start: index 1 is "CONTACT" and index 11 is
    /// "EXIT?". The '+' breaks fall at different phrases than in Spanish, which does not matter
    /// because only the '|' separators decide the split.
    /// </summary>
    string English = "|CONTACT|CREDITS|CONFIGURATION|SOUND|LANGUAGE|DELETE DATA|ARE YOU SURE" +
        "|This is you,\nyou move with the gravity|And this is your goal,\nYou must get there|Turn the cube to the \n direction you want to fall|EXIT?" +
        "|BEGINNING|Duel|Negotiations|Persecution|TACTICS|Unraveling|OVERCAST|OBSERVATION|Contact|ENCOUNTER|Assault|LOVE|Statement|REALITY|Betting|Decision|Execution|INVESTIGATION|Complication|Improvisation|Activity|Induction|Frenzy|Resurrection|Silence|Impatience|SCALE|FINAL|SATISFACTION|19.2" +
        "|Loading|USERNAME|PASSWORD|LOGIN|Forgot password?|SIGN UP|Remember account|BLOCK OF THE MONTH|PASSWORD RECOVERY|SEND E-MAIL" +
        "|PLAY THE CHALLENGE|ATTENTION,\nYOU HAVE ONLY ONE TRY|Play to qualify" +
        "|Level|TIME LEFT|INCORRECT DATA|Connection error|WELCOME|E-mail not valid|Missing data|Short password|very long user|very short user|You can't create more accounts|The user already exists|Check your e-mail|This e-mail doesn't exist|ERROR|MESSAGE SENT" +
        "|MADNESS|UNREAL|PARANOIA|HALLUCINATION|APPEARANCE|MIRAGE|DELIRIUM|UTOPIA|SILENCE x2|ECSTASY" +
        "|HELLO!\n\nWELCOME TO GRAVITY BLOCK...|...YOU ARE ABOUT TO START AN ORIGINAL PUZZLE...|...FULL OF MIXED FEELINGS...|...GOOD LUCK ON YOUR TRIP!" +
        "|LET'S GO!|DIAMONDS|UNLOCK FOR|NO ADS|TOUCH THE ROULETTE TO WIN PRIZES!|Come back in:|YOU NEED INTERNET TO PLAY" +
        "|WATCH ADS|FREE|TO SPIN!|FREE DIAMONDS!|You can spin the roulette again" +
        "|DO YOU LIKE IT?|RATE!|LATER|GREAT!|RATE WITH 5 STARS AND TAKE 100 FREE DIAMONDS!|Thank you! Your opinion is very important, enjoy your 100 diamonds|Oops, the rate has not been detected, please try again later|RETRY" +
        "|FROM YOUR POSITION, YOU ARE AT {0} MOVES TO SOLVE THE PUZZLE|CHOOSE THE HELP YOU PREFER|ADVANCE 3 STEPS|FROM YOUR POSITION, ADVANCE TO THE MIDDLE OF THE GOAL ({0} STEPS)|SOLVE THE LEVEL" +
        "|WATER|STEEL|FIRE|INSANE|HELP {0} IS NOT AVAILABLE AT THIS LEVEL.|RESTORED PURCHASES|SUCCESSFULLY|YOU WILL NOT HAVE MORE ADS|PURCHASE MADE SUCCESSFULLY|¡OOPS!" +
        "|New world unlocked|YOU NEED MORE DIAMONDS|You can't use the help here|You can skip this level for free";

    /// <summary>
    /// Here most pieces end with '|' instead of the next one starting with it, which still leaves
    /// exactly one separator at each join. The opening pieces still begin with '|', so index 7 is
    /// "ВЫ УВЕРЕНЫ" as in the other languages.
    /// </summary>
    string Ruso = "|контакт|КРЕДИТЫ|КОНФИГУРАЦИЯ|звук|ЯЗЫК|УДАЛИТЬ ДАННЫЕ|ВЫ УВЕРЕНЫ" +
        "|Это вы,\n вы двигаетесь с\n силой тяжести|И это ваша цель, \n Вы должны\n попасть туда|Поверните куб внаправление,\nкоторое вы хотите упасть|Выход?" +
        "|НАЧАЛО|Дуэль|Переговоры|Преследования|ТАКТИКА|Разоблачение|Облачное|НАБЛЮДЕНИЯ|Контакт|Подозрение|Нападение|люблю|Заявление|РЕАЛЬНОСТЬ|ставки|Решение|выполнение|РАССЛЕДОВАНИЕ|Усложнение|Импровизация|Деятельность|Индукция|неистовство|Воскресение|Друг|Нетерпение|уклон|конечный|удовлетворение|19.2|" +
        "Загрузка|пользователь|ПАРОЛЬ|ВХОД|Забыли пароль?|входить|Запомнить учетную запись|БЛОК МЕСЯЦА|ВОССТАНОВЛЕНИЕ|ОТПРАВИТЬ E-MAIL|" +
        "ИГРАТЬ ПРОБЛЕМУ|ВНИМАНИЕ, \nYOU ТОЛЬКО ОДИН ТРИ|Играть, чтобы квалифицироваться" +
        "|LEVEL|время вышло|НЕПРАВИЛЬНЫЕ ДАННЫЕ|Ошибка подключения|ДОБРО ПОЖАЛОВАТЬ|E-mail недействителен|Отсутствующие данные|короткий пароль|очень длинный пользователь|очень короткий пользователь|Вы не можете создавать дополнительные учетные записи|Пользователь уже существует|Проверьте свой адрес электронной почты|Это электронное письмо не существует|ошибка|сообщение отправлено|" +
        "СУМАСШЕСТВИЕ|нереальный|паранойя|галлюцинация|ВНЕШНИЙ|МИРАЖ|бред|Утопия|тишина x2|стазис|" +
        "ПРИВЕТ!\n\nДОБРО ПОЖАЛОВАТЬ\nGRAVITY BLOCK...|...ВЫ СОБИРАЕТЕСЬ НАЧАТЬ ОРИГИНАЛЬНУЮ ГОЛОВОЛОМКУ...|...ПОЛНЫЕ СМЕШАННЫХ ЧУВСТВ...|...УДАЧА В ВАШЕЙ ПОЕЗДЕ" +
        "|МЫ СТАРТ!|бриллианты|разблокировать на|без рекламы|СМОТРЕТЬ РУЛЕТУ, ЧТОБЫ ВЫИГРАТЬ ПРИЗЫ!|Вернитесь в:|ВАМ НУЖНО ИНТЕРНЕТ ИГРАТЬ" +
        "|смотреть рекламу|свободно|СПИН!|БЕСПЛАТНЫЕ АЛМАЗЫ!|Вы можете снова закрутить рулетку" +
        "|ВЫ ЛЮБИТЕ?|Оценить!|ПОСЛЕ|ЗДОРОВО!|Оцените С 5 ЗВЕЗДЫ И ПРИНИМАЙТЕ 100 БЕСПЛАТНЫХ АЛМАЗОВ!|Спасибо! Ваше мнение очень важно, наслаждайтесь 100 бриллиантами|К сожалению, оценка не была обнаружена, повторите попытку позже|повторы" +
        "|С вашей позиции вы находитесь на {0} ходах, чтобы решить загадку|Выберите помощь, которую вы предпочитаете|Продвижение 3 шага|от вашей позиции, продвигайтесь к середине цели ({0} шагов)|Решите уровень" +
        "|ВОДА|СТАЛИ|ОГОНЬ|НЕНОРМАЛЬНЫЙ|СПРАВКА {0} НЕДОСТУПНА НА ЭТОМ УРОВНЕ|ВОССТАНОВЛЕННЫЕ ПОКУПКИ|УСПЕШНО|У ВАС БОЛЬШЕ НЕ БУДЕТ РЕКЛАМЫ|ПОКУПКА ВЫПОЛНЕНА УСПЕШНО|упс!" +
        "|Новый мир разблокирован|ВАМ НУЖНО БОЛЬШЕ АЛМАЗОВ|Вы не можете использовать эту помощь здесь|пропустите этот уровень бесплатно";

    /// <summary>
    /// Full-width punctuation such as "？" and "，" is a different character from the ASCII '|', so
    /// it never splits an entry. Index 11 here is "出口...".
    /// </summary>
    string Chino = "|联系|学分|组态|声音|语言|删除数据|你确定" +
        "|这是你 \n你移动重力|你必须到达那里|把立方体转向\n你想要的方向|出口..." +
        "|新生|對決|交易|追蹤|策略|破綻|陰天|視線|接觸|疑惑|突入|戀心|告白|朋友|賭博|決斷|執行|同伴|松田|姑息|活躍|誘導|狂騷|復活|沉默|再生|綁架|焦躁|殺意|19.2" +
        "|正在加载|用户|密码|签到|恢复密码？|寄存器|记住帐户|月的块|检索帐户|发送邮件" +
        "|发挥挑战|注意，\n只有你有一个尝试|播放资格" +
        "|水平|剩余时间|不正确的数据|连接错误|欢迎|邮件无效|缺少数据|短密码|非常长的用户|非常短的用户|您无法创建更多帐户|用户已存在|检查您的电子邮件|此电子邮件不存在|错误|消息已发送" +
        "|疯狂|虚幻|偏执|幻觉|外观|蜃景|谵妄|乌托邦|沉默 x2|狂喜" +
        "|您好!\n\n欢迎来到\nGRAVITY BLOCK...|...你将要开始一个原始的谜题...|...充满复杂情绪...|...祝你好运" +
        "|¡我们开始!|钻石|解锁|无广告|玩滚轮赢得奖品！|回来吧:|你需要互联网玩" +
        "|观看广告|自由|旋转！|免费钻石！|你可以再次旋转轮盘赌" +
        "|你在喜欢吗？|速度！|然后|太棒了！|5星的价格和100免费钻石！|谢谢！ 您的意见非常重要，享受您的100颗钻石|哎呀，尚未检测到分数，请稍后再试|重试" +
        "|从你的位置，你在 {0} 移动来解决这个难题|选择您喜欢的帮助|前进 3 个步骤|从你的位置，前进到目标的中间（ {0} 步骤)|解决水平" +
        "|水|钢|火|疯|此级别无法使用帮助{0}|恢复购买|成功!|您将不再拥有广告|购买成功|哎呀！" +
        "|新世界已经解锁|你需要更多的钻石|你不能在这里使用帮助|你可以免费跳过这个级别。";
        

    /// <summary>
    /// Spaces, slashes and apostrophes inside entries such as "BIENVENUE / A" do not affect
    /// splitting; only '|' does. Index 5 is "LANGUE".
    /// </summary>
    string Frances = "|CONTACT|CREDITS|CONFIGURATION|SON|LANGUE|EFFACER LES DONNÉES|VOUS ÊTES SÛR" +
        "|C'est toi, \n tu bouges avec la gravité|Et ceci est votre objectif,\nVous devez y arriver|Tournez le cube dans la direction\nque vous voulez faire tomber|QUITTER?" +
        "|DEBUT|Duel|Négociations|Persécution|Stratégie|Flourish|Nuageux|OBSEVATION|Contact|Suspicions|Assaut|Enamoramiento|Déclaration|RÉALITÉ|Paris|Décision|Exécution|ENQUÊTE|Complication|Improvisation|Activité|Induction|Frénésie|Résurrection|Silence|Impatience|CUESTA|FINAL|SATISFACTION|19.2" +
        "|Chargement|USER|MOT DE PASSE|START SESSION|Récupérer le mot de passe?|REGISTER|Mémoriser le compte|BLOC DU MOIS|Récupérer le compte|Envoyer un mail" +
        "|DÉFI JOUER|ATTENTION, \n VOUS AVEZ UNE TENTATIVE|Jouer pour se qualifier" +
        "|Niveau|TEMPS RESTANT|DONNÉES INCORRECTES|Erreur de connexion|BIENVENUE / A|Mail non valide|Données manquantes|Mot de passe court|utilisateur très long|utilisateur très court|Vous ne pouvez pas créer plus de comptes|L'utilisateur existe déjà|Vérifiez votre email|Cet e-mail n'existe pas|ERREUR|MESSAGE ENVOYÉ" +
        "|folie|irréel|paranoïa|hallucination|apparence|mirage|délire|utopie|silence x2|ecstasy" +
        "|BONJOUR!\n\nBIENVENUE À\n GRAVITY BLOCK...|...VOUS DEVEZ COMMENCER UN PUZZLE ORIGINAL..|...PLEIN DE SENTIMENTS MITIGÉS...|...BONNE CHANCE POUR VOTRE VOYAGE" +
        "|COMMENCEZ!|DIAMANTS|DÉSBLOQUER PAR|PAS DE PUBS|JOUEZ LE ROLLER POUR GAGNER DES PRIX!|Revenez dans:|VOUS AVEZ BESOIN D'INTERNET POUR JOUER" +
        "|REGARDER LES ANNONCES|GRATUIT|TOURNER!|DIAMANTS GRATUITS!|Vous pouvez faire tourner à nouveau la roulette" +
        "|VOUS AIMEZ?|MARQUER!|APRÈS|BRILLANT!|Notez avec 5 étoiles et prenez 100 diamants gratuits!|Merci! Votre avis est très important, profitez de vos 100 diamants|    , le score n'a pas été détecté, veuillez réessayer plus tard|RÉESSAYER" +
        "|DE VOTRE POSITION, VOUS ÊTES À {0} COUPS POUR RÉSOUDRE LE PUZZLE|CHOISISSEZ L'AIDE QUE VOUS PRÉFÉREZ|AVANCER 3 ÉTAPES|À PARTIR DE VOTRE POSITION, PASSEZ AU MILIEU DU BUT ({0} ÉTAPES)|RÉSOUDRE LE NIVEAU" +
        "|EAU|ACIER|FEU|INSENSÉ|AIDE {0} N'EST PAS DISPONIBLE À CE NIVEAU|RESTAURER LES ACHATS|AVEC SUCCÈS!|VOUS N'AUREZ PLUS D'ANNONCES|ACHAT RÉUSSI|OOPS!" +
        "|nouveau monde débloqué|BESOIN DE PLUS DE DIAMANTS|Vous ne pouvez pas utiliser l'aide ici|Vous pouvez sauter ce niveau gratuitement.";

    /// <summary>
    /// Only the ASCII vertical bar splits this text, so multi-character words and combining marks
    /// stay whole inside their entries. Entries keep any inner spaces exactly as written.
    /// </summary>
    string Indi = "|संपर्क|क्रेडिट|कॉन्फ़िगरेशन|ध्वनि|भाषा|डेटा हटाएं|आप सुरक्षित हैं" +
        "|यह आप है, \n गुरुत्वाकर्षण के साथ कदम|और यह आपका लक्ष्य है,\nआपको वहां\n जाना होगा|घन को दिशा में \nबदलें जिसे आप \nगिरना चाहते हैं|बाहर निकलें?" +
        "|शुरूआत|द्वंद्वयुद्ध|वार्ता|उत्पीड़न|रणनीति|फ्लोरिश|बादल|ओब्सवेशन|संपर्क|संदेह|आक्रमण|अमोर|वक्तव्य|वास्तविकता|शर्त|निर्णय|निष्पादन|निवेश|जटिलता|सुधार|गतिविधि|प्रेरण|उन्माद|पुनरुत्थान|मौन|असंतोष|क्यूस्टा|अंतिम|संतुष्टि|19.2" +
        "|लोड हो रहा है|उपयोगकर्ता|पासवर्ड|प्रारंभ सत्र|पासवर्ड पुनर्प्राप्त करें?|रजिस्ट्रार|खाता याद रखें|महीने का ब्लॉक|खाता पुनर्प्राप्त करें|मेल भेजें" +
        "|प्ले चैलेंज|सावधानी, \n केवल आपके पास एक अटैचमेंट है|योग्यता के लिए खेलें" +
        "|स्तर|समय बनी रहती है|असंगत डेटा|कनेक्शन त्रुटि|स्वागत / ए|मेल मान्य नहीं है|गायब डेटा|छोटा पासवर्ड|बहुत लंबा उपयोगकर्ता|बहुत छोटा उपयोगकर्ता|आप अधिक खाते नहीं बना सकते|उपयोगकर्ता पहले से मौजूद है|अपना ईमेल जांचें|यह ईमेल मौजूद नहीं है|त्रुटि|संदेश सेन्ट" +
        "|पागलपन|अवास्तविक|पागलपन|माया|दिखावट|मृगतृष्णा|प्रलाप|आदर्शलोक|मौन x2|परमानंद" +
        "|नमस्कार!\n\nआपका स्वागत है GRAVITY BLOCK...|...आप एक मूल पुजारी शुरू करने के बारे में हैं..|...फ्लाईंग फुलिंग का पूरा...|...आपके ट्रिप में अच्छा लकीर" +
        "|चलो जाओ!|हीरे|से अनलॉक करें|विज्ञापन नहीं|जीतने के लिए रोलर खेलें!|अंदर आओ:|आपको खेलने के लिए इंटरनेट की जरूरत है" +
        "|विज्ञापन देखें|मुक्त|घुमाने के लिए!|मुफ्त हीरे!|आप फिर से रूले स्पिन कर सकते हैं" +
        "|क्या आप पसंद कर रहे हैं|बीच में रोकना!|बाद|महान!|5 स्टार के साथ रेट करें और 100 मुफ़्त डायमंड लें!|धन्यवाद! आपकी राय बहुत महत्वपूर्ण है, अपने 100 हीरे का आनंद लें|ओह, स्कोर का पता नहीं चला है, कृपया बाद में पुनः प्रयास करें|पुन: प्रयास" +
        "|अपनी स्थिति से आप पहेली को हल करने के लिए {0} चाल पर हैं|अपनी पसंदीदा सहायता चुनें|अग्रिम 3 कदम|आपकी स्थिति से, लक्ष्य के बीच में अग्रिम  ({0} कदम)|स्तर हल करें" +
        "|पानी|इस्पात|आग|पागल|सहायता {0} इस स्तर पर उपलब्ध नहीं है|खरीदारी वापस लौटाएं|सफलतापूर्वक!|आपके पास अब विज्ञापन नहीं होंगे|खरीद सफल|उफ़!" +
        "|नई दुनिया को अनलॉक कर दिया गया है|आपको अधिक डायमंड चाहिए|आप यहां सहायता का उपयोग नहीं कर सकते हैं|आप इस स्तर को मुफ्त में छोड़ सकते हैं";

    /// <summary>
    /// Most entries in the first six pieces have a space after the '|', and Split does not trim.
    /// GetText therefore returns " CONTATTO" with its leading space at index 1. The pieces from
    /// "|follia" onward have no such spaces.
    /// </summary>
    string Italiano = "| CONTATTO| CREDITI| CONFIGURATION| SOUND| LANGUAGE| CANCELLA DATI| SEI SICURO" +
        "| Questo sei tu, \ntu bouges avec la gravité| E questo è il tuo obiettivo,\nDevi arrivare| Ruota il cubo nella direzione\nin cui vuoi cadere| Uscita?" +
        "| L'INIZIO| Duello| Negoziati| Persecuzione| Strategia| Fiorire| Nuvoloso| OBSEVATION| Contatto| Sospetti| Assault| Amore| Istruzione| REALITY| Scommesse| Decisione| Esecuzione| INVESTIGATION| Complicazione| Improvvisazione| Attività| Induzione| Frenesia| Resurrection| Silence| Impazienza| CUESTA| FINAL| SATISFACTION| 19.2" +
        "| Caricamento| USER| PASSWORD| START SESSION| Recupera password?| REGISTRARE| Ricorda account| BLOCCO DEL MESE| Recupera account| Invia mail" +
        "| PLAY CHALLENGE| ATTENTION, \n SOLO AVETE TENTATIVO| Riproduci per qualificare" +
        "| Livello| TEMPO RIMANENTE| DATI NON CORRETTI| Errore di connessione| WELCOME / A| Mail non valida| Dati mancanti| Password breve| utente molto lungo| utente molto breve| Non puoi creare più account| L'utente esiste già| Controlla la tua email| Questa email non esiste| ERRORE| MESSAGGIO INVIATO" +
        "|follia|irreale|paranoia|allucinazione|aspetto|miraggio|delirio|utopia|silenzio x2|Extasis" +
        "|CIAO!\n\nBENVENUTO A GRAVITY BLOCK...|...STAI PER INIZIARE UN PUZZLE ORIGINALE...|...PIENO DI SENTIMENTI CONTRASTANTI...|...BUONA FORTUNA PER IL TUO VIAGGIO" +
        "|ANDIAMO!|QUADRI|SBLOCCA ENTRO|NESSUNA PUBBLICITÀ|GIOCA IL RULLO PER VINCERE PREMI!|Ritorna in:|HAI BISOGNO DI INTERNET PER GIOCARE" +
        "|ANNUNCI OROLOGI|GRATUITO|PER SPIN!|¡DIAMANTI GRATIS!|Puoi girare di nuovo la roulette" +
        "|TI PIACE?|VOTARE!|PUNTEGGIARE|GRANDE!|Vota con 5 stelle e prendi 100 diamanti gratis!|Grazie! La tua opinione è molto importante, goditi i tuoi 100 diamanti|Spiacenti, il punteggio non è stato rilevato, riprova più tardi|RIPROVARE" +
        "|DALLA TUA POSIZIONE SEI A {0} MOSSE PER RISOLVERE IL PUZZLE|SCEGLI L'AIUTO CHE PREFERISCI|AVANZARE 3 PASSAGGI|DALLA TUA POSIZIONE, VAI AL CENTRO DELL'OBIETTIVO ({0} PASSAGGI)|RISOLVI IL LIVELLO" +
        "|ACQUA|ACCIAIO|FUOCO|FOLLE|L'ASSISTENZA {0} NON È DISPONIBILE A QUESTO LIVELLO|RIPRISTINARE GLI ACQUISTI|CON SUCCESSO!|NON AVRAI PIÙ ANNUNCI|ACQUISTA CON SUCCESSO|OOPS!" +
        "|nuovo mondo sbloccato|AVETE BISOGNO DI PIÙ DIAMOND|Non puoi usare l'aiuto qui|Puoi saltare questo livello gratuitamente";

    /// <summary>
    /// Only the first two pieces carry a space after the separator, for example " CONTATO" at index
    /// 1. From "|INÍCIO" onward the entries start directly after the '|'.
    /// </summary>
    string Portuges = "| CONTATO| CREDITOS| CONFIGURAÇÃO| som| idioma| apagar datos| VOCÊ TEM CERTEZA" +
        "| Isto é você, \nvocê se move com a gravidade| E este é seu objetivo,\nVocê deve chegar lá| Gire o cubo para a direção\nque você quer cair| sair?" +
        "|INÍCIO|Duelo|Negociações|Perseguição|Estratégia|Flourish|Nublado|OBSEVATION|Contato|Suspeitas|Assalto|Enamoramiento|Declaração|REALITY|Apostas|Decisão|Execução|INVESTIGAÇÃO|Complicação|Improvisação|Atividade|Indução|Frenzy|Ressurreição|Silence|Impaciência|CUESTA|FINAL|SATISFAÇÃO|19.2" +
        "|Carregando|USER|SENHA|ENTRAR|Recuperar senha?|REGISTER|Lembrar conta|BLOCO DO MÊS|Recuperar conta|Enviar e-mail" +
        "|PLAY CHALLENGE|ATENÇÃO, \n APENAS TEM UMA TENTATIVA|Jogue para qualificar" +
        "|Nível|TEMPO REMANESCENTE|INCORRECT DATA|Erro de conexão|BEM-VINDO / A|Correio não válido|Dados perdidos|Senha curta|usuário muito longo|usuário muito curto|Você não pode criar mais contas|O usuário já existe|Verifique o seu email|Este email não existe|ERROR|MENSAGEM ENVIADA" +
        "|loucura|irreal|paranóia|alucinação|aparência|miragem|delírio|utopia|silêncio x2|êxtase" +
        "|OLÁ!\n\nBEM VINDO AO GRAVITY BLOCK...|...VOCÊ ESTÁ PRESTES A COMEÇAR UM QUEBRA-CABEÇA ORIGINAL...|...CHEIO DE SENTIMENTOS MISTOS...|...BOA SORTE NA SUA VIAGEM" +
        "|¡VAMOS!|DIAMANTES|DESBLOQUEAR POR|SEM ANÚNCIOS|JOGUE O ROLO PARA GANHAR PRÊMIOS!|Volte em:|VOCÊ PRECISA DE INTERNET PARA JOGAR" +
        "|ASSISTA AOS ANÚNCIOS|GRATUITO|GIRAR!|¡DIAMANTES GRATUITO!|Você pode girar a roleta novamente" +
        "|Você está gostando?|¡PONTUAR!|DEPOIS|¡OPTIMO!|Taxa com 5 estrelas e tomar 100 DIAMANTES GRÁTIS!|Obrigado! Sua opinião é muito importante, aproveite seus 100 diamantes|Opa, a pontuação não foi detectada. Tente novamente mais tarde|Tente novamente" +
        "|DE SUA POSIÇÃO VOCÊ ESTÁ EM {0} MOVIMENTOS PARA RESOLVER O ENIGMA|ESCOLHA A AJUDA QUE VOCÊ PREFERIR|AVANCE 3 PASSOS|DA SUA POSIÇÃO, AVANCE PARA O MEIO DA META ({0} ETAPAS)|RESOLVA O NÍVEL" +
        "|AGUA|AÇO|FOGO|INSANO|A AJUDA {0} NÃO ESTÁ DISPONÍVEL NESTE NÍVEL|RESTAURAR COMPRAS|COM SUCESSO!|VOCÊ NÃO TERÁ MAIS ANÚNCIOS|COMPRA BEM SUCEDIDA|OOPS!" +
        "|novo mundo desbloqueado|VOCÊ PRECISA DE MAIS DIAMANTES|Você não pode usar a ajuda aqui|Você pode pular este nível de graça";

    /// <summary>
    /// Frase is a zero-based index into the split literal, so 0 always returns the empty string and
    /// 1 the first phrase. The language is read fresh from PlayerPrefs on every call. A change of
    /// language therefore takes effect on the next lookup without any reset. Entries containing {0}
    /// come back with the placeholder unchanged; GetText does no formatting.
    /// </summary>
    public string GetText(int Frase)
    {
        // PlayerPrefs.GetString returns an empty string when the key has never been set, and that
        // matches none of the eight codes. The key is read again for each comparison until one
        // matches, up to eight reads per call.
        if (PlayerPrefs.GetString("IDIOMA") == "ES")
        {
            // The whole literal is split again on every call, so each lookup allocates a fresh
            // array for all phrases, even when the language has not changed.
            Resultado = Spanish.Split('|');
        }
        else if (PlayerPrefs.GetString("IDIOMA") == "EN")
        {
            Resultado = English.Split('|');
        }
        else if (PlayerPrefs.GetString("IDIOMA") == "RU")
        {
            Resultado = Ruso.Split('|');
        }
        else if (PlayerPrefs.GetString("IDIOMA") == "CH")
        {
            Resultado = Chino.Split('|');
        }
        else if (PlayerPrefs.GetString("IDIOMA") == "FR")
        {
            Resultado = Frances.Split('|');
        }
        else if (PlayerPrefs.GetString("IDIOMA") == "IN")
        {
            Resultado = Indi.Split('|');
        }
        else if (PlayerPrefs.GetString("IDIOMA") == "IT")
        {
            Resultado = Italiano.Split('|');
        }
        else if (PlayerPrefs.GetString("IDIOMA") == "PO")
        {
            // There is no final else. An unrecognised code falls through with Resultado unchanged.
            Resultado = Portuges.Split('|');
        }

        // An index below zero or past the last element throws IndexOutOfRangeException. If no
        // branch has ever matched, Resultado is null and this throws NullReferenceException.
        // Example: with "IDIOMA" set to "FR" and Frase 5, the French literal splits to "",
        // "CONTACT", "CREDITS", "CONFIGURATION", "SON", "LANGUE", …, so the call returns "LANGUE".
        return Resultado[Frase];
    }
}
