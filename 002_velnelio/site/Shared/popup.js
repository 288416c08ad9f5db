// The rollover popups that the record and row controls attach to long fields and images:
// delayRolloverPopup runs the page-method call it is given (PageMethods.GetRecordFieldValue / GetImage),
// whose callback PopupDisplayWindowCallBackWith20 shows the returned [title, html, persist, width, height, scroll]
// in a box by the mouse. A click (gPersist) keeps the box open until its Close link.
var gPersist = false, gPopupTimer = null, gMouseX = 0, gMouseY = 0;

function SaveMousePosition(e) {
    gMouseX = e.pageX;
    gMouseY = e.pageY;
}

function delayRolloverPopup(call, delay) {
    clearTimeout(gPopupTimer);
    gPopupTimer = setTimeout(call, delay);
}

function detailRolloverPopupClose() {
    clearTimeout(gPopupTimer);
    var box = document.getElementById('detailRolloverPopup');
    if (box && !gPersist) {
        box.parentNode.removeChild(box);
    }
}

function PopupDisplayWindowCallBackWith20(result) {
    var box = document.getElementById('detailRolloverPopup');
    if (!box) {
        box = document.createElement('div');
        box.id = 'detailRolloverPopup';
        document.body.appendChild(box);
    }
    box.style.cssText = 'position:absolute;background:#fff;border:1px solid #000;padding:4px;left:' + (gMouseX + 20) + 'px;top:' + (gMouseY + 20) +
        'px;max-width:' + result[3] + 'px;max-height:' + result[4] + 'px;overflow:' + (result[5] ? 'auto' : 'hidden');
    box.innerHTML = '<div><b></b> <a href="#" onclick="gPersist=false;detailRolloverPopupClose();return false;">Close</a></div><div>' + result[1] + '</div>';
    box.firstChild.firstChild.appendChild(document.createTextNode(result[0]));
    if (result[2]) {
        gPersist = true;
    }
}
