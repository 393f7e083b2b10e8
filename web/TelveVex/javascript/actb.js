// Small working stand-in for the outside "actb" autocomplete script (which can't be had here).
// actb(element, array[, descriptions]) lists, under the text box, the entries of array that start
// with the word being typed; a click on one puts it in place of that word. Needs addEvent (common.js).
function actb(obj, arr, desc) {
	if (!obj) return null;
	var box = document.createElement('div');
	box.style.cssText = 'position:absolute;display:none;background:#fff;border:1px solid #888;z-index:100';
	document.body.appendChild(box);
	function word() { var m = /[^\s,.;]*$/.exec(obj.value); return m ? m[0] : ''; }
	addEvent(obj, 'keyup', function () {
		var w = word().toLowerCase();
		box.innerHTML = '';
		for (var i = 0; w && i < arr.length; i++) {
			var t = arr[i].replace(/\s+$/, '');
			if (t && t.toLowerCase().indexOf(w) == 0) {
				var item = document.createElement('div');
				item.appendChild(document.createTextNode(t));
				if (desc && desc[i]) item.title = desc[i];
				item.onmousedown = function () { obj.value = obj.value.slice(0, obj.value.length - word().length) + this.firstChild.nodeValue; box.style.display = 'none'; };
				box.appendChild(item);
			}
		}
		var r = obj.getBoundingClientRect();
		box.style.left = (r.left + window.pageXOffset) + 'px';
		box.style.top = (r.bottom + window.pageYOffset) + 'px';
		box.style.display = box.firstChild ? 'block' : 'none';
	});
	addEvent(obj, 'blur', function () { box.style.display = 'none'; });
	return { element: obj, list: arr };
}
