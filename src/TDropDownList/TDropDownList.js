// Klientský skript pro TDropDownList: rozbalení seznamu a popis výběru.

// Otevře (true) nebo zavře (false) panel se seznamem a prohodí šipky. Otevřený seznam dostane
// fokus, aby jej jeho opuštění zavřelo.
function TDropDownList_Prepni(tableID, imgExpandID, imgCollapseID, panelID, otevrit) {
    var panel = document.getElementById(panelID);
    panel.style.display = otevrit ? "" : "none";
    document.getElementById(imgExpandID).style.display = otevrit ? "none" : "";
    document.getElementById(imgCollapseID).style.display = otevrit ? "" : "none";
    if (otevrit)
        panel.getElementsByTagName("select")[0].focus();
}

// Popis jako na serveru: text jediné vybrané položky, jinak "<počet> [%položek%]".
function TDropDownList_NastavPopis(listID, textID) {
    var list = document.getElementById(listID);
    var vybrane = [];
    for (var i = 0; i < list.options.length; i++)
        if (list.options[i].selected) vybrane.push(list.options[i].text);
    document.getElementById(textID).textContent = (vybrane.length == 1) ? vybrane[0] : vybrane.length + " [%položek%]";
}
