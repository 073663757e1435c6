// Script of RoundDropDownList: its span shows the face and the text of the transparent select over it.

// shows the lower (hover) half of the span's image
function Round_DDL_Over(id) {
    document.getElementById(id).style.backgroundPosition = '0px -21px';
}

// shows the upper (normal) half again
function Round_DDL_Out(id) {
    document.getElementById(id).style.backgroundPosition = '0px 0px';
}

// puts the text of the selected option into the span
function Round_DDL_select(select, id) {
    var span = document.getElementById(id);
    while (span.firstChild) span.removeChild(span.firstChild);
    span.appendChild(document.createTextNode(select.options[select.selectedIndex].text));
}
