// Klientský skript pro ObdobiText: popisek období a šipky měsíce.
var ObdobiText_Mesice = ["leden", "únor", "březen", "duben", "květen", "červen", "červenec", "srpen", "září", "říjen", "listopad", "prosinec"];

// Zobrazí období ze skrytého pole (yyyyMM) jako název měsíce a rok.
function ObdobiText_Popisek(hiddenObdobiID, nazevID) {
    var obdobi = document.getElementById(hiddenObdobiID).value;
    document.getElementById(nazevID).innerHTML = ObdobiText_Mesice[parseInt(obdobi.substr(4), 10) - 1] + " " + obdobi.substr(0, 4);
}

// Na hranici skryje šipku a ukáže místo ní obrázek zákazu, jinak naopak. Prázdná hranice neomezuje.
function ObdobiText_NastavTlacitka(zpetID, zakazZpetID, vpredID, zakazVpredID, obdobi, max, min) {
    ObdobiText_Sipka(zpetID, zakazZpetID, min == "" || parseInt(obdobi, 10) > parseInt(min, 10));
    ObdobiText_Sipka(vpredID, zakazVpredID, max == "" || parseInt(obdobi, 10) < parseInt(max, 10));
}

function ObdobiText_Sipka(sipkaID, zakazID, povolena) {
    document.getElementById(sipkaID).style.display = povolena ? "" : "none";
    document.getElementById(zakazID).style.display = povolena ? "none" : "";
}

// Posune období o měsíc ("+" vpřed, "-" zpět), nejvýše po hranice, a obnoví popisek a šipky.
function ObdobiText_ObdobiZmena(zakazZpetID, zakazVpredID, zpetID, vpredID, hiddenObdobiID, hiddenMaxID, hiddenMinID, nazevID, smer) {
    var pole = document.getElementById(hiddenObdobiID);
    var max = document.getElementById(hiddenMaxID).value;
    var min = document.getElementById(hiddenMinID).value;
    var rok = parseInt(pole.value.substr(0, 4), 10);
    var mesic = parseInt(pole.value.substr(4), 10) + (smer == "+" ? 1 : -1);
    if (mesic > 12) { mesic = 1; rok++; }
    if (mesic < 1) { mesic = 12; rok--; }
    var obdobi = rok * 100 + mesic;
    if ((max == "" || obdobi <= parseInt(max, 10)) && (min == "" || obdobi >= parseInt(min, 10)))
        pole.value = String(obdobi);
    ObdobiText_Popisek(hiddenObdobiID, nazevID);
    ObdobiText_NastavTlacitka(zpetID, zakazZpetID, vpredID, zakazVpredID, pole.value, max, min);
}
