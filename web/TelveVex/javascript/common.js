// Small working stand-in for common.js of the outside "actb" autocomplete script (which can't be had here):
// the event helper that actb.js uses.
function addEvent(obj, name, fn) {
	if (obj.addEventListener) obj.addEventListener(name, fn, false);
	else obj.attachEvent('on' + name, fn);
}
