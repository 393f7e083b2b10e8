// Small working stand-in for actb_Advanced.js of the outside "actb" autocomplete script (which can't be
// had here): actb(element, array, descriptions), the same as actb.js, which it loads; each listed entry
// shows its description as a tooltip.
document.write('<script language="javascript" src="javascript/actb.js"></' + 'script>');
