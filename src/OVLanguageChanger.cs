/*
 * Translates the text of a listed set of scene objects between eleven languages and stores the
 * choice in PlayerPrefs under the key "Language". Each phrase is a string array whose index is the
 * Language enum value. Awake fills the non-English columns and gathers the arrays by reflection
 * into wordList, where position k holds field text(k+1). Start restores the saved language.
 * SetLanguage then walks LocalizedElements, finds each label's current text in the oldLanguage
 * column and replaces it with the new language's entry in uppercase. oldLanguage may only change
 * after that walk, because it is the lookup key; Update re-runs SetLanguage whenever the public
 * language field is edited.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Put this on a scene object and list the labels and dropdowns to translate in LocalizedElements.
/// The scene's authored texts are expected to be in English: oldLanguage starts at the enum
/// default, English, and the first SetLanguage looks texts up in that column.
/// </summary>
public class OVLanguageChanger : MonoBehaviour {

    /// <summary>
    /// The language shown or requested. Because it is public, the Inspector or another script can
    /// change it; Update notices the difference from oldLanguage on the next frame and applies it.
    /// </summary>
    public Language language;
    /// <summary>
    /// The column the labels were last written in, used as the key when looking up a label's row.
    /// Its default is English (enum value 0), so the first translation matches scene texts against
    /// the English entries.
    /// </summary>
    Language oldLanguage;

    /// <summary>
    /// Phrase table built in fillWordsList: entry k is the array from field text(k+1), so
    /// wordList[4] is text5 and wordList[14] is text15. The entries are the same array objects as
    /// the fields, not copies.
    /// </summary>
    List<string[]> wordList;

    /// <summary>
    /// Elements rewritten on every SetLanguage call. Each one is handled by the first test it
    /// passes, in this order: tag UnlockLabel, tag CounterLabel, a Text component, a Dropdown
    /// component. Objects that pass none are left as they are.
    /// </summary>
    public GameObject[] LocalizedElements;

    /// <summary>
    /// Every phrase array is ordered like the Language enum: 0 English, 1 French, 2 Italian, 3
    /// German, 4 Spanish, 5 Czech, 6 Polish, 7 Portuguese, 8 PortugueseBrazil, 9 Russian, 10
    /// Turkish. Rows text1 to text9 are complete here.
    /// </summary>
    private string[] text1 = new string[] { "Start Game", "Démarrer jeu", "Inizia il gioco", "Spiel Starten", "Empezar juego", "Začít hru", "Rozpocząć grę", "Começar o jogo", "Começar o jogo", "Начать игру", "Oyunu başlatmak" };

    private string[] text2 = new string[] { "level creator", "Créateur de niveau", "Creatore di livello", "Level editor", "Creador de nivel", "Stvořitel úrovně", "Twórca poziomów", "Criador de nível", "Criador de nível", "Создатель уровня", "Dúzey yaratıcısı" };

    /// <summary>
    /// Matching ignores case, so a label authored as "Community Cubes" or "COMMUNITY CUBES" is
    /// still found through this row.
    /// </summary>
    private string[] text3 = new string[] { "community cubes", "Niveaux communautaires", "Livelli comunitari", "Community Level", "Niveles comunitarios", "Úroveň komunity", "Wspólnotowych", "Nível comunitário", "Nível comunitário", "Уровне сообщества", "Toplum dúzeyi" };

    /// <summary>
    /// text4 and text22 have the same English entry, "options". setTextItem stops at the first
    /// matching row, so an English "options" label is translated through text4 and never through
    /// text22.
    /// </summary>
    private string[] text4 = new string[] { "options", "paramètres", "impostazioni", "Einstellungen", "ajustes", "nastavení", "ustawienia", "configurações", "configurações", "настройки", "ayarlar" };

    /// <summary>
    /// Read by position as wordList[4] in setUnlockTextItem, so it must stay the fifth text field.
    /// </summary>
    private string[] text5 = new string[] { "unlock with", "déverrouiller avec", "sbloccare con", "freischalten mit", "desbloquear con", "Odemknutí se", "odblokować z", "desbloquear com", "desbloquear com", "отпереть с", "ile kilidini" };

    private string[] text6 = new string[] { "the simple mind", "l'esprit simple", "La mente semplice", "Der einfache Geist", "la mente sencilla", "prostá mysl", "prosty umysł", "a mente simples", "a mente simples", "простой ум", "basit bir zihin" };

    private string[] text7 = new string[] { "the calm mind", "l'esprit tranquille", "calmare la mente", "Der Ruhige Geist", "calmar la mente", "uklidňující mysl", "uspokajający umysł", "a mente calmante", "a mente calmante", "успокаивающий ум", "sakinleştirici Zihin" };

    private string[] text8 = new string[] { "the bright mind", "l'esprit intelligent", "la mente intelligente", "der helle Geist", "la mente inteligente", "chytrá mysl", "inteligentny umysł", "a mente inteligente", "a mente inteligente", "умный ум", "akıllı Zihin" };

    private string[] text9 = new string[] { "the creative mind", "L'esprit créatif", "La mente creativa", "der kreative geist", "La mente creativa", "Tvůrčí mysl", "Twórczy umysł" ,"A mente criativa","A mente criativa","Творческий ум", "Yaratıcı zihin" };

    /// <summary>
    /// From this row on, the initializer sets only the English entry. The fill methods called from
    /// fillWordsList write indices 1 to 10 in Awake, before any lookup reads them.
    /// </summary>
    private string[] text10 = new string[] { "the clouded mind", "", "", "", "", "", "", "", "", "", "" };

    private string[] text11 = new string[] { "the aggressive mind", "", "", "", "", "", "", "", "", "", "" };

    private string[] text12 = new string[] { "the twisted mind", "", "", "", "", "", "", "", "", "", "" };

    private string[] text13 = new string[] { "volume", "", "", "", "", "", "", "", "", "", "" };

    private string[] text14 = new string[] { "achievements", "", "", "", "", "", "", "", "", "", "" };

    /// <summary>
    /// Read by position as wordList[14] in setCounterItem to build counter labels such as "3 OUT OF
    /// 10" in English.
    /// </summary>
    private string[] text15 = new string[] { "out of", "", "", "", "", "", "", "", "", "", "" };

    private string[] text16 = new string[] { "back", "", "", "", "", "", "", "", "", "", "" };

    private string[] text17 = new string[] { "save", "", "", "", "", "", "", "", "", "", "" };

    private string[] text18 = new string[] { "load", "", "", "", "", "", "", "", "", "", "" };

    private string[] text19 = new string[] { "quit", "", "", "", "", "", "", "", "", "", "" };

    private string[] text20 = new string[] { "continue", "", "", "", "", "", "", "", "", "", "" };

    private string[] text21 = new string[] { "restart", "", "", "", "", "", "", "", "", "", "" };

    private string[] text22 = new string[] { "options", "", "", "", "", "", "", "", "", "", "" };

    private string[] text23 = new string[] { "main menu", "", "", "", "", "", "", "", "", "", "" };

    private string[] text24 = new string[] { "mindcube solved!", "", "", "", "", "", "", "", "", "", "" };

    private string[] text25 = new string[] { "total", "", "", "", "", "", "", "", "", "", "" };

    private string[] text26 = new string[] { "next mindcube", "", "", "", "", "", "", "", "", "", "" };

    private string[] text27 = new string[] { "try again", "", "", "", "", "", "", "", "", "", "" };

    private string[] text28 = new string[] { "ground", "", "", "", "", "", "", "", "", "", "" };

    private string[] text29 = new string[] { "breaking ground", "", "", "", "", "", "", "", "", "", "" };

    private string[] text30 = new string[] { "fake ground", "", "", "", "", "", "", "", "", "", "" };

    private string[] text31 = new string[] { "spawn point", "", "", "", "", "", "", "", "", "", "" };

    /// <summary>
    /// The French entry is already set here, and fillFrench assigns the same value to it again.
    /// </summary>
    private string[] text32 = new string[] { "door", "porte", "", "", "", "", "", "", "", "", "" };

    private string[] text33 = new string[] { "special item", "", "", "", "", "", "", "", "", "", "" };

    private string[] text34 = new string[] { "180 degree", "", "", "", "", "", "", "", "", "", "" };

    private string[] text35 = new string[] { "teleporter", "", "", "", "", "", "", "", "", "", "" };

    private string[] text36 = new string[] { "spikes", "", "", "", "", "", "", "", "", "", "" };

    private string[] text37 = new string[] { "fake spikes", "", "", "", "", "", "", "", "", "", "" };

    private string[] text38 = new string[] { "spike ball", "", "", "", "", "", "", "", "", "", "" };

    private string[] text39 = new string[] { "saw 2x2", "", "", "", "", "", "", "", "", "", "" };

    private string[] text40 = new string[] { "saw 3x3", "", "", "", "", "", "", "", "", "", "" };

    private string[] text41 = new string[] { "saw 6x6", "", "", "", "", "", "", "", "", "", "" };

    private string[] text42 = new string[] { "saw 10x10", "", "", "", "", "", "", "", "", "", "" };

    private string[] text43 = new string[] { "killer plant (left)", "", "", "", "", "", "", "", "", "", "" };

    private string[] text44 = new string[] { "killer plant (right)", "", "", "", "", "", "", "", "", "", "" };

    private string[] text45 = new string[] { "save level", "", "", "", "", "", "", "", "", "", "" };

    private string[] text46 = new string[] { "load level", "", "", "", "", "", "", "", "", "", "" };

    private string[] text47 = new string[] { "test level", "", "", "", "", "", "", "", "", "", "" };

    private string[] text48 = new string[] { "upload workshop", "", "", "", "", "", "", "", "", "", "" };

    private string[] text49 = new string[] { "one last step", "", "", "", "", "", "", "", "", "", "" };

    private string[] text50 = new string[] { "what is the name of your mindcube?", "", "", "", "", "", "", "", "", "", "" };

    private string[] text51 = new string[] { "name", "", "", "", "", "", "", "", "", "", "" };

    private string[] text52 = new string[] { "quickly describe your mindcube for others?", "", "", "", "", "", "", "", "", "", "" };

    private string[] text53 = new string[] { "description", "", "", "", "", "", "", "", "", "", "" };

    private string[] text54 = new string[] { "Last but not least you need to solve your own mindcube, so that we know it is possible", "", "","","","","","","","","" };

    private string[] text55 = new string[] { "play now", "", "", "", "", "", "", "", "", "", "" };

    private string[] text56 = new string[] { "well done!", "", "", "", "", "", "", "", "", "", "" };

    private string[] text57 = new string[] { "your mindcube has been approved.", "", "", "", "", "", "", "", "", "", "" };

    private string[] text58 = new string[] { "We will now upload your mindcube to steam.", "", "", "", "", "", "", "", "", "", "" };

    private string[] text59 = new string[] { "Ok", "", "", "", "", "", "", "", "", "", "" };

    private string[] text60 = new string[] { "would you like to save a new mindcube or overwrite an old one?", "", "", "", "", "", "", "", "", "", "" };

    private string[] text61 = new string[] { "save new mindcube", "", "", "", "", "", "", "", "", "", "" };

    private string[] text62 = new string[] { "overwrite old mindcube", "", "", "", "", "", "", "", "", "", "" };

    private string[] text63 = new string[] { "Awesome!", "", "", "", "", "", "", "", "", "", "" };

    private string[] text64 = new string[] { "your mindcube was saved.", "", "", "", "", "", "", "", "", "", "" };

    private string[] text65 = new string[] { "Overwrite a mindcube", "", "", "", "", "", "", "", "", "", "" };

    private string[] text66 = new string[] { "which mindcube would you like to overwrite?", "", "", "", "", "", "", "", "", "", "" };

    private string[] text67 = new string[] { "Load your mindcube", "", "", "", "", "", "", "", "", "", "" };

    private string[] text68 = new string[] { "Which mindcube would you like to load?", "", "", "", "", "", "", "", "", "", "" };

    private string[] text69 = new string[] { "Search...", "", "", "", "", "", "", "", "", "", "" };

    private string[] text70 = new string[] { "Sort by votes", "", "", "", "", "", "", "", "", "", "" };

    private string[] text71 = new string[] { "Sort by newest", "", "", "", "", "", "", "", "", "", "" };

    private string[] text72 = new string[] { "Sort by trending", "", "", "", "", "", "", "", "", "", "" };

    private string[] text73 = new string[] { "Sort by installed", "", "", "", "", "", "", "", "", "", "" };

    private string[] text74 = new string[] { "Sort by owned", "", "", "", "", "", "", "", "", "", "" };

    /// <summary>
    /// This is the last phrase field. fillWordsList reads text1 through text75, so a new text76
    /// would only be picked up if that loop's bound were raised.
    /// </summary>
    private string[] text75 = new string[] { "Sort by subscriptions", "", "", "", "", "", "", "", "", "", "" };

    /// <summary>
    /// Writes the French column (index 1, Language.French) of rows text10 to text75. It is called
    /// from fillWordsList in Awake, so the cells are set before the first translation.
    /// </summary>
    void fillFrench()
    {
        //french
        text10[1] = "l'esprit obscurci";
        text11[1] = "l'esprit agressif";
        text12[1] = "l'esprit tordu";
        text13[1] = "le volume";
        text14[1] = "Succès";
        // With haveValue 3 and maxValue 10, a French counter reads "3 SUR 10".
        text15[1] = "sur";
        text16[1] = "arrière";
        text17[1] = "enregistrer";
        text18[1] = "charge";
        text19[1] = "quitter";
        text20[1] = "continuer";
        text21[1] = "redémarrer";
        // In French, text4 reads "paramètres" and text22 reads "Options", so the two rows that
        // share the English "options" are told apart again in this column.
        text22[1] = "Options";
        text23[1] = "menu principal";
        text24[1] = "mindcube résolu";
        text25[1] = "total";
        text26[1] = "prochain";
        text27[1] = "réessayer";
        text28[1] = "sol";
        text29[1] = "première pelletée de terre";
        text30[1] = "faux sol";
        text31[1] = "spawn point";
        text32[1] = "porte";
        text33[1] = "élément spécial";
        text34[1] = "180 degrés";
        text35[1] = "téléporteur";
        text36[1] = "pointes";
        text37[1] = "faux pointes";
        text38[1] = "balle pic";
        text39[1] = "scie 2x2";
        text40[1] = "scie 3x3";
        text41[1] = "scie 6x6";
        text42[1] = "scie 10x10";
        text43[1] = "usine de tueur (à gauche)";
        text44[1] = "usine de tueur (à droite)";
        text45[1] = "sauvegarder niveau";
        text46[1] = "Charger un niveau";
        text47[1] = "tester";
        text48[1] = "télécharger Workshop";
        text49[1] = "une dernière étape";
        text50[1] = "quel est le nom de votre mindcube?";
        text51[1] = "nom";
        text52[1] = "décrire rapidement votre mindcube?";
        text53[1] = "la description";
        text54[1] = "Vous devez résoudre votre propre mindcube, de sorte que nous savons qu'il est possible.";
        text55[1] = "joue maintenant";
        text56[1] = "bien joué!";
        text57[1] = "votre mindcube a été approuvé.";
        text58[1] = "Nous allons maintenant télécharger votre MINDCUBE.";
        text59[1] = "d'accord";
        text60[1] = "voulez-vous résoudre un nouveau mindcube ou de remplacer un ancien?";
        text61[1] = "sauvegarder le nouveau mindcube";
        text62[1] = "Écraser un ancien MINDCUBE";
        text63[1] = "Impressionnant!";
        text64[1] = "votre mindcube a été acceptée.";
        text65[1] = "Ecraser un mindcube";
        text66[1] = "qui mindcube voulez-vous remplacer?";
        text67[1] = "Chargez votre mindcube";
        text68[1] = "Quelle mindcube voulez-vous charger?";
        text69[1] = "Chercher…";
        text70[1] = "Trier par votes";
        text71[1] = "Trier par les plus récents";
        text72[1] = "Trier par tendance";
        text73[1] = "Trier par installé";
        text74[1] = "Trier par propriété";
        text75[1] = "Trier par abonnement";
    }

    /// <summary>
    /// Writes the Italian column (index 2, Language.Italian) of rows text10 to text75.
    /// </summary>
    void fillItalian()
    {
        //italian
        text10[2] = "la mente annebbiata";
        text11[2] = "la mente aggressivo";
        text12[2] = "la mente contorta";
        text13[2] = "volume";
        text14[2] = "Achievement";
        // An Italian counter reads, for example, "3 SU 10".
        text15[2] = "su";
        text16[2] = "indietro";
        text17[2] = "salvare";
        text18[2] = "caricare";
        text19[2] = "smettere";
        text20[2] = "Continua";
        text21[2] = "ricomincia";
        text22[2] = "opzioni";
        text23[2] = "menu principale";
        text24[2] = "mindcube risolto";
        text25[2] = "totale";
        text26[2] = "Il prossimo";
        text27[2] = "riprova";
        text28[2] = "terra";
        text29[2] = "terra di rottura";
        text30[2] = "terra falso";
        text31[2] = "punto di spawn";
        text32[2] = "porta";
        text33[2] = "oggetto speciale";
        text34[2] = "180 gradi";
        text35[2] = "teletrasporto";
        text36[2] = "picchi";
        text37[2] = "picchi falsi";
        text38[2] = "palla picco";
        text39[2] = "saw 2x2";
        text40[2] = "saw 3x3";
        text41[2] = "saw 6x6";
        text42[2] = "sega 10x10";
        text43[2] = "pianta assassina (a sinistra)";
        text44[2] = "pianta assassina (a destra)";
        text45[2] = "Risparmio livello";
        text46[2] = "Caricare un livello";
        text47[2] = "test";
        text48[2] = "caricare Workshop";
        text49[2] = "un ultimo passo";
        text50[2] = "qual è il nome del tuo mindcube?";
        text51[2] = "nome";
        text52[2] = "descrivere rapidamente il vostro mindcube?";
        text53[2] = "descrizione";
        text54[2] = "Ultimo ma non meno importante è necessario per risolvere il proprio mindcube, in modo che sappiamo che è possibile.";
        text55[2] = "Riproduci ora";
        text56[2] = "Ben fatto!";
        text57[2] = "il vostro mindcube è stato approvato.";
        text58[2] = "Caricheremo ora il tuo MINDCUBE.";
        text59[2] = "Va bene";
        text60[2] = "Vorresti risolvere un nuovo mindcube o sovrascrivere un vecchio?";
        text61[2] = "salvare la nuova mindcube";
        text62[2] = "Sovrascrivere un vecchio MINDCUBE";
        text63[2] = "Eccezionale!";
        text64[2] = "il vostro mindcube è stato salvato.";
        text65[2] = "Sovrascrivere un mindcube";
        text66[2] = "che mindcube vorresti sovrascrivere?";
        text67[2] = "Caricare il mindcube";
        text68[2] = "Quale mindcube vorresti caricare?";
        text69[2] = "Ricerca…";
        text70[2] = "Ordina per numero di voti";
        text71[2] = "Ordina per ultimo";
        text72[2] = "Ordina per trend";
        text73[2] = "Ordina per installato";
        text74[2] = "Ordina per proprietà";
        text75[2] = "Ordina per sottoscrizione";
    }

    /// <summary>
    /// Writes the German column (index 3, Language.German) of rows text10 to text75.
    /// </summary>
    void fillGerman()
    {
        //german
        text10[3] = "der getruebte Geist";
        text11[3] = "der aggressive Geist";
        text12[3] = "der verdrehte Verstand";
        text13[3] = "Volumen";
        text14[3] = "Achievements";
        // A German counter reads, for example, "3 VON 10".
        text15[3] = "von";
        // German umlauts are spelled out here ("zurueck", "Hauptmenue"). After ToUpper they appear
        // on screen as "ZURUECK" and "HAUPTMENUE".
        text16[3] = "zurueck";
        text17[3] = "Speichern";
        text18[3] = "Laden";
        text19[3] = "Beenden";
        text20[3] = "fortsetzen";
        text21[3] = "Neustart";
        text22[3] = "Optionen";
        text23[3] = "Hauptmenue";
        text24[3] = "Grossartig!";
        text25[3] = "gesamt";
        text26[3] = "Weiter";
        text27[3] = "Versuch es noch einmal";
        text28[3] = "Boden";
        text29[3] = "Bruchboden";
        text30[3] = "falscher Boden";
        text31[3] = "Spawnpunkt";
        text32[3] = "Tuer";
        text33[3] = "Special item";
        text34[3] = "180-Grad";
        text35[3] = "Teleporter";
        text36[3] = "Stacheln";
        text37[3] = "Falsche Stacheln";
        text38[3] = "Stachelball";
        text39[3] = "Saegeblatt 2x2";
        text40[3] = "Saegeblatt 3x3";
        text41[3] = "Saegeblatt 6x6";
        text42[3] = "Saegeblatt 10x10";
        text43[3] = "Killerpflanze (links)";
        text44[3] = "Killerpflanze (rechts)";
        text45[3] = "Level speichern";
        text46[3] = "Level laden";
        text47[3] = "Level Testen";
        text48[3] = "Workshop hochladen";
        text49[3] = "ein letzter Schritt";
        text50[3] = "wie heisst dein mindcubes?";
        text51[3] = "Name";
        text52[3] = "Beschreibe deinen mindcube kurz?";
        text53[3] = "Beschreibung";
        text54[3] = "Bitte loese deinen MINDCUBE, so dass wir wissen, dass es moeglich ist.";
        text55[3] = "jetzt spielen";
        text56[3] = "gut gemacht!";
        text57[3] = "Dein mindcube wurde geprueft.";
        text58[3] = "Wir werden jetzt deinen mindcube hochladen.";
        text59[3] = "okay";
        text60[3] = "Moechtest du einen neue mindcube erstellen oder einen alten ueberschreiben?";
        text61[3] = "Neuen mindcube erstellen";
        text62[3] = "Altern MINDCUBE ueberschreiben";
        text63[3] = "Super!";
        text64[3] = "Dein mindcube wurde gespeichert.";
        text65[3] = "mindcube ueberschreiben";
        text66[3] = "Welchen mindcube moechtest du ueberschreiben?";
        text67[3] = "Laden deinen mindcube";
        text68[3] = "Welchen mindcube moechten Sie laden?";
        text69[3] = "Suche…";
        text70[3] = "Sortieren nach Stimmenzahl";
        text71[3] = "Sortiert nach Neueste";
        text72[3] = "Sortieren nach Trending";
        text73[3] = "Sortieren nach installiert";
        text74[3] = "Sortieren nach Besitz";
        text75[3] = "Sortieren nach subscriptions";

    }
    /// <summary>
    /// Writes the column at index 4, Language.Spanish, for rows text10 to text75.
    /// </summary>
    void fillSpanish()
    {
        //spanish
        text10[4] = "L'Esprit obscurci";
        text11[4] = "L'Esprit agressif";
        text12[4] = "L'Esprit tordu";
        text13[4] = "Le volumen";
        text14[4] = "réalisations";
        text15[4] = "sur";
        text16[4] = "arrière";
        text17[4] = "enregistrer";
        text18[4] = "cargar";
        text19[4] = "dejar";
        text20[4] = "continuador";
        text21[4] = "redémarrer";
        text22[4] = "opciones";
        text23[4] = "menú Principal";
        text24[4] = "mindcube résolu";
        text25[4] = "total";
        text26[4] = "prochain";
        text27[4] = "réessayer";
        text28[4] = "Sol";
        text29[4] = "pelletée estreno de terre";
        text30[4] = "sol de imitación";
        text31[4] = "punto de aparicion";
        text32[4] = "porte";
        text33[4] = "Spécial élément";
        text34[4] = "180 degrés";
        text35[4] = "téléporteur";
        text36[4] = "pointes";
        text37[4] = "pointes en falso";
        text38[4] = "balle pic";
        text39[4] = "2x2 Scie";
        text40[4] = "3x3 Scie";
        text41[4] = "6x6 Scie";
        text42[4] = "10x10 Scie";
        text43[4] = "usine de tueur (à gauche)";
        text44[4] = "usine de tueur (à droite)";
        text45[4] = "niveau sauvegarder";
        text46[4] = "Cargar un nivel";
        text47[4] = "prueba";
        text48[4] = "télécharger Workshop";
        text49[4] = "étape une dernière";
        text50[4] = "Quel est le nom de votre mindcube?";
        text51[4] = "prénom";
        text52[4] = "décrire rapidement votre mindcube?";
        text53[4] = "La descripción";
        text54[4] = "Por último, pero no menos importante, vous Devez résoudre votre propre mindcube, de sorte que nous savons qu'il est posible.";
        text55[4] = "joue maintenant";
        text56[4] = "busque joué!";
        text57[4] = "votre mindcube a été approuvé.";
        text58[4] = "Ahora subiremos su MINDCUBE.";
        text59[4] = "d'accord";
        text60[4] = "Voulez-vous résoudre Un nouveau mindcube ou de remplacer antiguo de la ONU?";
        text61[4] = "sauvegarder le nouveau mindcube";
        text62[4] = "Sobrescribir un antiguo MINDCUBE";
        text63[4] = "Impressionnant!";
        text64[4] = "votre mindcube a été acceptée.";
        text65[4] = "Écraser mindcube ONU";
        text66[4] = "qui mindcube voulez-vous remplacer?";
        text67[4] = "Charge votre mindcube";
        text68[4] = "Quelle mindcube Voulez-vous cargador?";
        text69[4] = "Chercher ...";
        text70[4] = "Trier par votos";
        text71[4] = "Trier par les plus récents";
        text72[4] = "Trier par Tendance";
        text73[4] = "Trier par installé";
        text74[4] = "Trier par propriété";
        text75[4] = "Trier par suscripción";
    }
    /// <summary>
    /// Writes the Czech column (index 5, Language.Czech) of rows text10 to text75.
    /// </summary>
    void fillCzech()
    {
        //czech
        text10[5] = "zkalená mysl";
        text11[5] = "agresivní mysl";
        text12[5] = "zkroucené mysli";
        text13[5] = "hlasitost";
        text14[5] = "achivementy";
        // A Czech counter reads, for example, "3 Z 10".
        text15[5] = "z";
        text16[5] = "zadní";
        text17[5] = "Uložit";
        text18[5] = "zatížení";
        text19[5] = "přestat";
        text20[5] = "pokračovat";
        text21[5] = "restart";
        text22[5] = "možnosti";
        text23[5] = "hlavní menu";
        text24[5] = "mindcube vyřešit";
        text25[5] = "celkový";
        text26[5] = "další";
        text27[5] = "zkus to znovu";
        text28[5] = "přízemní";
        text29[5] = "Ukázkové";
        text30[5] = "fake pozemní";
        text31[5] = "Bod zrození";
        text32[5] = "dveře";
        text33[5] = "zvláštní položka";
        text34[5] = "180 stupňů";
        text35[5] = "teleport";
        text36[5] = "hroty";
        text37[5] = "falešné hroty";
        text38[5] = "spike míč";
        text39[5] = "pila 2x2";
        text40[5] = "pila 3x3";
        text41[5] = "pila 6x6";
        text42[5] = "pila 10x10";
        text43[5] = "killer zařízení (vlevo)";
        text44[5] = "killer zařízení (vpravo)";
        text45[5] = "uložit úroveň";
        text46[5] = "Načtěte úroveň";
        text47[5] = "test";
        text48[5] = "nahrát Workshop";
        text49[5] = "poslední krok";
        text50[5] = "Co je název vašeho mindcube?";
        text51[5] = "název";
        text52[5] = "Rychle popsal svůj mindcube?";
        text53[5] = "popis";
        text54[5] = "V neposlední řadě je třeba řešit vlastní mindcube, takže víme, že je to možné.";
        text55[5] = "hrát teď";
        text56[5] = "Výborně!";
        text57[5] = "Váš mindcube byla schválena.";
        text58[5] = "Nyní Vám nahrajeme váš MINDCUBE.";
        text59[5] = "dobře";
        text60[5] = "byste chtěli vyřešit nový mindcube nebo přepsat starý?";
        text61[5] = "uložit nový mindcube";
        text62[5] = "Přepsat starou kartu MINDCUBE";
        text63[5] = "Skvělý!";
        text64[5] = "Váš mindcube byl zachráněn.";
        text65[5] = "Přepsat mindcube";
        text66[5] = "který mindcube chcete přepsat?";
        text67[5] = "Vložte mindcube";
        text68[5] = "Který mindcube byste chtěli nahrát?";
        text69[5] = "Vyhledávání…";
        text70[5] = "Třídit podle hlasů";
        text71[5] = "Třídit podle nejnovějších";
        text72[5] = "Třídit podle trendů";
        text73[5] = "Třídit podle instalován";
        text74[5] = "Třídit podle vlastnil";
        text75[5] = "Třídit podle předplatné";
    }
    /// <summary>
    /// Writes the Polish column (index 6, Language.Polish) of rows text10 to text75.
    /// </summary>
    void fillPolish()
    {
        //polish
        text10[6] = "zachmurzonego umysł";
        text11[6] = "agresywny umysł";
        text12[6] = "skręcona umysł";
        text13[6] = "Tom";
        text14[6] = "Osiągnięcia";
        text15[6] = "z";
        text16[6] = "z powrotem";
        text17[6] = "zapisać";
        text18[6] = "załadować";
        text19[6] = "porzucić";
        text20[6] = "Kontyntynuj";
        text21[6] = "restart";
        text22[6] = "Opcje";
        text23[6] = "menu główne";
        text24[6] = "mindcube rozwiązany";
        text25[6] = "całkowity";
        text26[6] = "Następny";
        text27[6] = "Spróbuj ponownie";
        text28[6] = "ziemia";
        text29[6] = "łamanie ziemia";
        text30[6] = "fałszywy ziemia";
        text31[6] = "tarło punkt";
        text32[6] = "drzwi";
        text33[6] = "specjalna pozycja";
        text34[6] = "180 stopni";
        text35[6] = "teleporter";
        text36[6] = "kolce";
        text37[6] = "fałszywe kolce";
        text38[6] = "kolec piłka";
        text39[6] = "2x2 piła";
        text40[6] = "3x3 piła";
        text41[6] = "6x6 piła";
        text42[6] = "10x10 piła";
        text43[6] = "zabójca roślina (z lewej)";
        text44[6] = "zabójca roślina (po prawej)";
        text45[6] = "zapisz poziom";
        text46[6] = "Załaduj poziom";
        text47[6] = "test";
        text48[6] = "przekazać plik";
        text49[6] = "jeden ostatni krok";
        text50[6] = "Jaka jest nazwa mindcube?";
        text51[6] = "Nazwa";
        text52[6] = "szybko opisać swój mindcube?";
        text53[6] = "opis";
        text54[6] = "Ostatni, ale nie najmniej trzeba rozwiązać swój mindcube, dzięki czemu wiemy, że jest to możliwe.";
        text55[6] = "Zagraj teraz";
        text56[6] = "dobra robota!";
        text57[6] = "Twój mindcube został zatwierdzony.";
        text58[6] = "Prześlemy teraz MINDCUBE.";
        text59[6] = "w porządku";
        text60[6] = "chcesz rozwiązać nowy mindcube lub zastąpić stary?";
        text61[6] = "zapisać nową mindcube";
        text62[6] = "Nadpisać stary MINDCUBE";
        text63[6] = "Niesamowite!";
        text64[6] = "Twój mindcube został zapisany.";
        text65[6] = "Nadpisać mindcube";
        text66[6] = "który mindcube chcesz nadpisać?";
        text67[6] = "Załaduj mindcube";
        text68[6] = "Który mindcube chcesz załadować?";
        text69[6] = "Szukanie…";
        text70[6] = "Sortuj według głosów";
        text71[6] = "Sortuj według Najnowszy";
        text72[6] = "Sortuj według trendów";
        text73[6] = "Sortuj według zainstalowany";
        text74[6] = "Sortuj według własność";
        text75[6] = "Sortuj według Subskrypcja";
    }
    /// <summary>
    /// Fills index 7, which is Language.Portuguese, for rows text10 to text75.
    /// </summary>
    void fillPotugese()
    {
        //Portuguese
        text10[7] = "a mente nublada";
        text11[7] = "a mente agressiva";
        text12[7] = "Da mente torcida";
        text13[7] = "volume";
        text14[7] = "feats";
        text15[7] = "de";
        text16[7] = "costas";
        text17[7] = "Salve";
        text18[7] = "carga";
        text19[7] = "Sair";
        text20[7] = "continuar";
        text21[7] = "reiniciar";
        text22[7] = "opções";
        text23[7] = "menu principal";
        text24[7] = "mindcube resolvido";
        text25[7] = "total";
        text26[7] = "Próximo";
        text27[7] = "tente novamente";
        text28[7] = "chão";
        text29[7] = "inovador";
        text30[7] = "chão falso";
        text31[7] = "ponto de desova";
        text32[7] = "porta";
        text33[7] = "item especial";
        text34[7] = "180 graus";
        text35[7] = "teleporter";
        text36[7] = "espigões";
        text37[7] = "picos falsos";
        text38[7] = "bola spike";
        text39[7] = "2x2 serra";
        text40[7] = "3x3 serra";
        text41[7] = "6x6 serra";
        text42[7] = "10x10 serra";
        text43[7] = "planta assassino (à esquerda)";
        text44[7] = "planta assassino (à direita)";
        text45[7] = "salvar nível";
        text46[7] = "Carregar um nível";
        text47[7] = "teste";
        text48[7] = "Envio Workshop";
        text49[7] = "uma última etapa";
        text50[7] = "qual é o nome do seu mindcube?";
        text51[7] = "nome";
        text52[7] = "rapidamente descrever seu mindcube?";
        text53[7] = "descrição";
        text54[7] = "Por último, mas não menos importante, você precisa resolver seu próprio mindcube, de modo que sabemos que é possível.";
        text55[7] = "jogue agora";
        text56[7] = "bem feito!";
        text57[7] = "seu mindcube foi aprovado.";
        text58[7] = "Vamos agora carregar o seu MINDCUBE.";
        text59[7] = "OK";
        text60[7] = "que gostaria de resolver uma nova mindcube ou substituir um velho?";
        text61[7] = "salvar a nova mindcube";
        text62[7] = "Sobrescrever um antigo MINDCUBE";
        text63[7] = "Impressionante!";
        text64[7] = "seu mindcube foi salvo.";
        text65[7] = "Sobrescrever um mindcube";
        text66[7] = "que mindcube que gostaria de substituir?";
        text67[7] = "Carregue seu mindcube";
        text68[7] = "Que mindcube que gostaria de carregar?";
        text69[7] = "Pesquisa…";
        text70[7] = "Ordenar por votos";
        text71[7] = "Ordenar por mais recente";
        text72[7] = "Ordenar por trending";
        text73[7] = "Ordenar por instaladas";
        text74[7] = "Ordenar por propriedade";
        text75[7] = "Ordenar por inscrição";
    }
    /// <summary>
    /// Fills index 8, Language.PortugueseBrazil. Its entries match the Portuguese column except for
    /// text14. Switching between the two therefore finds the same row for every other label, since
    /// lookup is by text.
    /// </summary>
    void fillBrazilian()
    {
        //Brazilian
        text10[8] = "a mente nublada";
        text11[8] = "a mente agressiva";
        text12[8] = "Da mente torcida";
        text13[8] = "volume";
        text14[8] = "Conquistas";
        text15[8] = "de";
        text16[8] = "costas";
        text17[8] = "Salve";
        text18[8] = "carga";
        text19[8] = "Sair";
        text20[8] = "continuar";
        text21[8] = "reiniciar";
        text22[8] = "opções";
        text23[8] = "menu principal";
        text24[8] = "mindcube resolvido";
        text25[8] = "total";
        text26[8] = "Próximo";
        text27[8] = "tente novamente";
        text28[8] = "chão";
        text29[8] = "inovador";
        text30[8] = "chão falso";
        text31[8] = "ponto de desova";
        text32[8] = "porta";
        text33[8] = "item especial";
        text34[8] = "180 graus";
        text35[8] = "teleporter";
        text36[8] = "espigões";
        text37[8] = "picos falsos";
        text38[8] = "bola spike";
        text39[8] = "2x2 serra";
        text40[8] = "3x3 serra";
        text41[8] = "6x6 serra";
        text42[8] = "10x10 serra";
        text43[8] = "planta assassino (à esquerda)";
        text44[8] = "planta assassino (à direita)";
        text45[8] = "salvar nível";
        text46[8] = "Carregar um nível";
        text47[8] = "teste";
        text48[8] = "Envio Workshop";
        text49[8] = "uma última etapa";
        text50[8] = "qual é o nome do seu mindcube?";
        text51[8] = "nome";
        text52[8] = "rapidamente descrever seu mindcube?";
        text53[8] = "descrição";
        text54[8] = "Por último, mas não menos importante, você precisa resolver seu próprio mindcube, de modo que sabemos que é possível.";
        text55[8] = "jogue agora";
        text56[8] = "bem feito!";
        text57[8] = "seu mindcube foi aprovado.";
        text58[8] = "Vamos agora carregar o seu MINDCUBE.";
        text59[8] = "OK";
        text60[8] = "que gostaria de resolver uma nova mindcube ou substituir um velho?";
        text61[8] = "salvar a nova mindcube";
        text62[8] = "Sobrescrever um antigo MINDCUBE";
        text63[8] = "Impressionante!";
        text64[8] = "seu mindcube foi salvo.";
        text65[8] = "Sobrescrever um mindcube";
        text66[8] = "que mindcube que gostaria de substituir?";
        text67[8] = "Carregue seu mindcube";
        text68[8] = "Que mindcube que gostaria de carregar?";
        text69[8] = "Pesquisa…";
        text70[8] = "Ordenar por votos";
        text71[8] = "Ordenar por mais recente";
        text72[8] = "Ordenar por trending";
        text73[8] = "Ordenar por instaladas";
        text74[8] = "Ordenar por propriedade";
        text75[8] = "Ordenar por inscrição";
    }
    /// <summary>
    /// Writes the Russian column (index 9, Language.Russian) of rows text10 to text75.
    /// </summary>
    void fillRussian()
    {
        //Russian
        text10[9] = "мутный ум";
        text11[9] = "агрессивный ум";
        text12[9] = "скрученный ум";
        text13[9] = "объем";
        text14[9] = "Достижения";
        // A Russian counter reads, for example, "3 ИЗ 10".
        text15[9] = "из";
        text16[9] = "назад";
        text17[9] = "спасти";
        text18[9] = "нагрузка";
        text19[9] = "уволиться";
        text20[9] = "Продолжать";
        text21[9] = "перезапуск";
        text22[9] = "опции";
        text23[9] = "главное меню";
        text24[9] = "решена";
        text25[9] = "Всего";
        text26[9] = "следующий";
        text27[9] = "попробуй еще раз";
        text28[9] = "земля";
        text29[9] = "нарушение заземления";
        text30[9] = "поддельная земля";
        text31[9] = "точка возрождения";
        text32[9] = "дверь";
        text33[9] = "специальный пункт";
        text34[9] = "180 градусов";
        text35[9] = "телепорт";
        text36[9] = "шипы";
        text37[9] = "поддельные шипы";
        text38[9] = "шип мяч";
        text39[9] = "пила 2х2";
        text40[9] = "пила 3x3";
        text41[9] = "пила 6x6";
        text42[9] = "пила 10х10";
        text43[9] = "киллер завод (слева)";
        text44[9] = "киллер завод (справа)";
        text45[9] = "сохранить уровень";
        text46[9] = "Загрузить уровень";
        text47[9] = "контрольная работа";
        text48[9] = "загружать";
        text49[9] = "один последний шаг";
        text50[9] = "что название вашего mindcube?";
        text51[9] = "имя";
        text52[9] = "быстро описать свой mindcube?";
        text53[9] = "описание";
        text54[9] = "И последнее, но не в последнюю очередь вы должны решить свою собственную mindcube, так что мы знаем, что это возможно.";
        text55[9] = "играть сейчас";
        text56[9] = "отлично сработано!";
        text57[9] = "Ваш mindcube был утвержден.";
        text58[9] = "Теперь мы загрузим ваш MINDCUBE.";
        text59[9] = "Хорошо";
        text60[9] = "Вы хотели бы решить новую mindcube или перезаписать старую?";
        text61[9] = "сохранить новый mindcube";
        text62[9] = "Перезаписать старый MINDCUBE";
        text63[9] = "Потрясающие!";
        text64[9] = "Ваш mindcube был спасен.";
        text65[9] = "Перезаписать mindcube";
        text66[9] = "который mindcube вы хотели бы переписать?";
        text67[9] = "Загрузите mindcube";
        text68[9] = "Какие mindcube вы хотели бы загрузить?";
        text69[9] = "Поиск…";
        text70[9] = "Сортировать по голосам";
        text71[9] = "Сортировать по новизне";
        text72[9] = "Сортировка по простиранию";
        text73[9] = "Сортировка установлено";
        text74[9] = "Сортировка принадлежит";
        text75[9] = "Сортировка подписка";
    }
    /// <summary>
    /// Writes the Turkish column (index 10, Language.Turkish, the last enum member) of rows text10
    /// to text75.
    /// </summary>
    void fillTurkish()
    {
        //Turkish
        text10[10] = "bulutlu Zihin";
        text11[10] = "agresif bir zihin";
        text12[10] = "bilgiç oldun";
        text13[10] = "hacim";
        text14[10] = "Başarımları";
        // Turkish uses a slash for "out of", so a counter with haveValue 3 and maxValue 10 reads
        // "3 / 10".
        text15[10] = "/";
        text16[10] = "geri";
        text17[10] = "kayıt etmek";
        text18[10] = "yúk";
        text19[10] = "çıkmak";
        text20[10] = "devam et";
        text21[10] = "tekrar başlat";
        text22[10] = "seçenekleri";
        text23[10] = "ana menú";
        text24[10] = "mindcube çoezúlmúş";
        text25[10] = "Genel Toplam";
        text26[10] = "Sonraki";
        text27[10] = "tekrar dene";
        text28[10] = "zemin";
        text29[10] = "kırma zemin";
        text30[10] = "sahte zemin";
        text31[10] = "doğma noktası";
        text32[10] = "kapı";
        text33[10] = "oezel kalem";
        text34[10] = "180 derecelik";
        text35[10] = "teletaşıyıcı";
        text36[10] = "çiviler";
        text37[10] = "sahte çiviler";
        text38[10] = "başak top";
        text39[10] = "testere 2x2";
        text40[10] = "testere 3x3";
        text41[10] = "testere 6x6";
        text42[10] = "testere 10x10";
        text43[10] = "Katil bitki (sol)";
        text44[10] = "Katil bitki  (sağda)";
        text45[10] = "seviyesini kaydetmek";
        text46[10] = "Seviye yúkle";
        text47[10] = "oelçek";
        text48[10] = "yúklemek";
        text49[10] = "son bir adım";
        text50[10] = "senin mindcube adı ne?";
        text51[10] = "isim";
        text52[10] = "hızlı bir şekilde mindcube tarif?";
        text53[10] = "açıklama";
        text54[10] = "bunun múmkún olduğunu biliyoruz boeylece Son olarak sen, kendi mindcube çoezmek gerekir.";
        text55[10] = "şimdi oyna";
        text56[10] = "aferin!";
        text57[10] = "senin mindcube onaylandı.";
        text58[10] = "Şimdi MINDCUBE'inizi yúkleyeceğiz.";
        text59[10] = "Tamam";
        text60[10] = "Eğer eski bir yeni mindcube çoezmek veya úzerine yazmak istersiniz?";
        text61[10] = "Yeni mindcube kaydetmek";
        text62[10] = "Eski bir MINDCUBE úzerine yaz";
        text63[10] = "Korku veren!";
        text64[10] = "senin mindcube kurtarıldı.";
        text65[10] = "Bir mindcube úzerine yaz";
        text66[10] = "hangi mindcube úzerine yazmak istersiniz?";
        text67[10] = "senin mindcube yúkleyin";
        text68[10] = "Hangi mindcube yúklemek istersiniz?";
        text69[10] = "Arama…";
        text70[10] = "oy ile sırala";
        text71[10] = "Yeniden eskiye doğru sırala";
        text72[10] = "Sıralama gidişli tarafından";
        text73[10] = "Sıralama yúklú";
        text74[10] = "Sıralama aittir";
        text75[10] = "Sıralama abone";
    }

    /// <summary>
    /// Builds the phrase table in Awake. For objects active when the scene loads, Unity runs Awake
    /// before Start, so wordList is ready when Start calls SetLanguage.
    /// </summary>
    void Awake()
    {
        fillWordsList();
    }

	// Use this for initialization
	void Start () {
		// PlayerPrefs.GetString returns an empty string when the key is absent. On the first run,
		// English is therefore stored and saved before being read back.
		if (PlayerPrefs.GetString("Language")==string.Empty)
        {
            // The enum name is stored, not its number. Save writes PlayerPrefs out now rather than
            // waiting for the application to quit.
            PlayerPrefs.SetString("Language", Language.English.ToString());
            PlayerPrefs.Save();
        }
        // oldLanguage is still English here, so labels authored in English are translated to the
        // saved language. If English itself is saved, the labels are only uppercased, and counter
        // and unlock labels are rebuilt.
        SetLanguage(getLanguageForPP());
    }
	
	// Update is called once per frame
	void Update () {
	    // Polls the public field each frame so that an Inspector edit or a direct assignment is
	    // applied. SetLanguage sets oldLanguage to language, so this fires once per change.
	    if (oldLanguage != language)
        {
            SetLanguage(language);
        }
	}
    /// <summary>
    /// Creates wordList anew, fills the ten non-English columns, then appends the 75 phrase arrays
    /// in field-number order.
    /// </summary>
    void fillWordsList()
    {
        wordList = new List<string[]>();

        //fill the different languages
        fillFrench();
        fillItalian();
        fillGerman();
        fillSpanish();
        fillCzech();
        fillPolish();
        fillPotugese();
        fillBrazilian();
        fillRussian();
        fillTurkish();
      
        // i runs from 1 to 75 for fields text1 to text75. The list index is i - 1, which is why
        // text5 is wordList[4].
        for (int i = 1; i < 76; i++)
        {
            // The field is found by its built name, so every phrase field must keep the exact
            // textN spelling. A renamed field makes GetField return null, and the GetValue line
            // below then throws.
            string fieldName = "text" + i;
            System.Type thisType = this.GetType();
            // The phrase fields are private instance fields, hence NonPublic together with
            // Instance.
            FieldInfo theFieldInfo = thisType.GetField(fieldName, BindingFlags.NonPublic | BindingFlags.Instance);
            // The array object itself is added, so any later write to a textN cell is also seen
            // through wordList.
            string[] phrase = theFieldInfo.GetValue(this) as string[];
            
            wordList.Add(phrase);
        }
    }

    /// <summary>
    /// Compares the ToUpper forms of both strings, making the test case-insensitive. This is needed
    /// because labels are written back in uppercase: "OPTIONS" on screen must still match "options"
    /// in the table on the next switch.
    /// </summary>
    bool sameString(string a,string b)
    {
        if (a.ToUpper()==b.ToUpper())
            return true;
        return false;
    }

    /// <summary>
    /// Overload for UI events that pass an integer, such as a Dropdown's value. The integer is cast
    /// to Language, so option 3 selects German. Only 0 to 10 correspond to enum members and to
    /// columns in the phrase arrays.
    /// </summary>
    public void SetLanguage(int i)
    {
        //if you start a dropdown in current unity editor version it just gives you a number. The function needs a language so convert it 
        SetLanguage((Language)i);
    }

    /// <summary>
    /// Translates every listed element from oldLanguage into newLanguage, saves the choice, and
    /// only then records it as oldLanguage. setTextItem and setDropDownOptions look rows up by the
    /// text in the oldLanguage column; updating oldLanguage first would search a column the labels
    /// are not in yet.
    /// </summary>
    public void SetLanguage(Language newLanguage)
    {
        language = newLanguage;

        // If the array is null, no element is translated, but the language is still saved and
        // recorded.
        if (LocalizedElements != null)
        {
            foreach (GameObject item in LocalizedElements)
            {
                // The tag tests come first. An UnlockLabel or CounterLabel that also has a Text
                // component is rebuilt from its helper values instead of being looked up by its
                // current text.
                if (item.tag == "UnlockLabel")
                    setUnlockTextItem(item);
                else if (item.tag == "CounterLabel")
                    setCounterItem(item);
                else if (item.GetComponent<Text>() != null)
                    setTextItem(item);
                else if (item.GetComponent<Dropdown>() != null)
                    setDropDownOptions(item);
            }
        }

        // Stored as the enum name (for example "German"), which getLanguageForPP maps back to the
        // enum.
        PlayerPrefs.SetString("Language", language.ToString());
        PlayerPrefs.Save();

        // From here on the labels are in this column. Update compares language against it, and the
        // next call looks labels up in it.
        oldLanguage = language;
    }
    /// <summary>
    /// Maps the stored name back to a Language by comparing it with each member's ToString. The
    /// comparison is exact and case-sensitive, so "german" does not match German.
    /// </summary>
    Language getLanguageForPP()
    {
        string lan = PlayerPrefs.GetString("Language");

        if (lan == Language.English.ToString())
            return Language.English;
        if (lan == Language.French.ToString())
            return Language.French;
        if (lan == Language.Italian.ToString())
            return Language.Italian;
        if (lan == Language.German.ToString())
            return Language.German;
        if (lan == Language.Spanish.ToString())
            return Language.Spanish;
        if (lan == Language.Czech.ToString())
            return Language.Czech;
        if (lan == Language.Polish.ToString())
            return Language.Polish;
        if (lan == Language.Portuguese.ToString())
            return Language.Portuguese;
        if (lan == Language.PortugueseBrazil.ToString())
            return Language.PortugueseBrazil;
        if (lan == Language.Russian.ToString())
            return Language.Russian;
        if (lan == Language.Turkish.ToString())
            return Language.Turkish;

        // Any other stored string logs an error and yields English. When called from Start, the
        // following SetLanguage then saves "English" over the unknown value.
        Debug.LogError("OVLanguageChanegr: The saved language does not fit any existing language!!!");
        return Language.English;
    }

    /// <summary>
    /// Finds the first row whose oldLanguage entry equals the label text, ignoring case, and writes
    /// that row's new-language entry in uppercase. Example: switching from German to French, a
    /// label reading "EINSTELLUNGEN" matches text4[3], so it becomes "PARAMÈTRES" from text4[1]. A
    /// label found in no row keeps its text.
    /// </summary>
    void setTextItem(GameObject g)
    {
        string helper = g.GetComponent<Text>().text;
        foreach (string[] stringArray in wordList)
        {
            if (sameString(stringArray[(int)oldLanguage], helper))
            {
                g.GetComponent<Text>().text = stringArray[(int)language].ToUpper();
                // Stops at the first match, so a later row with the same entry in the old column
                // is never used.
                break;
            }
        }
    }

    /// <summary>
    /// Ignores the label's current text and builds it from the uppercased "unlock with" phrase
    /// (text5) of the current language, followed directly by the name value of the object's
    /// OVLocalizationHelper. No separator is added here. Because nothing is looked up, oldLanguage
    /// plays no part in this.
    /// </summary>
    void setUnlockTextItem(GameObject g)
    {
        // Index 4 is text5, because wordList is zero-based and starts at text1.
        string[] output = wordList[4];
        g.GetComponent<Text>().text = output[(int)language].ToUpper() + g.GetComponent<OVLocalizationHelper>().name;
    }

    /// <summary>
    /// Rebuilds a counter as haveValue, the uppercased "out of" phrase (text15) and maxValue,
    /// separated by single spaces. With haveValue 3, maxValue 10 and German selected, this gives "3
    /// VON 10". Both numbers come from the object's OVLocalizationHelper, so that component must be
    /// present. Being public, this method can be called directly to refresh one counter.
    /// </summary>
    public void setCounterItem(GameObject g)
    {
        string[] helper = wordList[14]; // out of
        g.GetComponent<Text>().text = g.GetComponent<OVLocalizationHelper>().haveValue + " " + helper[(int)language].ToUpper() + " " + g.GetComponent<OVLocalizationHelper>().maxValue;
    }

    /// <summary>
    /// Translates each option's caption in place, using the same first-match, case-insensitive
    /// lookup as setTextItem. The order of the options and the selected index are left unchanged.
    /// </summary>
    void setDropDownOptions(GameObject g)
    {
        for (int i=0; i < g.GetComponent<Dropdown>().options.Count;i++)
        {
            foreach (string[] stringArray in wordList)
            {
                if (sameString(stringArray[(int)oldLanguage], g.GetComponent<Dropdown>().options[i].text))
                {
                    g.GetComponent<Dropdown>().options[i].text = stringArray[(int)language].ToUpper();
                    break;
                }
            }
        }
        // The dropdown shows the selected option's text in a separate caption. RefreshShownValue
        // is what makes that caption show the translated text.
        g.GetComponent<Dropdown>().RefreshShownValue();
    }

    /// <summary>
    /// Member order is the column index into every phrase array and the integer that
    /// SetLanguage(int) accepts. Inserting or reordering members would shift every column. Member
    /// names are also what PlayerPrefs stores.
    /// </summary>
    public enum Language
    {
        English,
        French,
        Italian,
        German,
        Spanish,
        Czech,
        Polish,
        Portuguese,
        PortugueseBrazil,
        Russian,
        Turkish
    }
}
