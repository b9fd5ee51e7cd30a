// Klientský skript pro VyberRoku: popisek roku a šipky.

// Zobrazí rok ze skrytého pole.
function VyberRoku_Popisek(hiddenRokID, nazevID) {
    document.getElementById(nazevID).innerHTML = document.getElementById(hiddenRokID).value;
}

// Na hranici skryje šipku a ukáže místo ní obrázek zákazu, jinak naopak.
function VyberRoku_NastavTlacitka(doluID, zakazDoluID, nahoruID, zakazNahoruID, rok, max, min) {
    VyberRoku_Sipka(doluID, zakazDoluID, parseInt(rok, 10) > parseInt(min, 10));
    VyberRoku_Sipka(nahoruID, zakazNahoruID, parseInt(rok, 10) < parseInt(max, 10));
}

function VyberRoku_Sipka(sipkaID, zakazID, povolena) {
    document.getElementById(sipkaID).style.display = povolena ? "" : "none";
    document.getElementById(zakazID).style.display = povolena ? "none" : "";
}

// Posune rok o jeden ("+" nahoru, "-" dolů) v mezích MinRok a MaxRok a obnoví popisek a šipky.
function VyberRoku_RokZmena(zakazDoluID, zakazNahoruID, doluID, nahoruID, hiddenRokID, hiddenMaxID, hiddenMinID, nazevID, smer) {
    var pole = document.getElementById(hiddenRokID);
    var max = document.getElementById(hiddenMaxID).value;
    var min = document.getElementById(hiddenMinID).value;
    var rok = parseInt(pole.value, 10) + (smer == "+" ? 1 : -1);
    if (rok <= parseInt(max, 10) && rok >= parseInt(min, 10))
        pole.value = String(rok);
    VyberRoku_Popisek(hiddenRokID, nazevID);
    VyberRoku_NastavTlacitka(doluID, zakazDoluID, nahoruID, zakazNahoruID, pole.value, max, min);
}
