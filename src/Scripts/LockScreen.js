// The home pages' lock screen: the #CallingLockPage frame laid over the whole page. It opens on the
// Lock button, on load while the session is locked ("Y"), and after idleMinutes without mouse or key.
function lockScreen(url) {
    $('#CallingLockPage').attr('src', url)
        .css({ position: 'fixed', top: 0, left: 0, width: '100%', height: '100%', border: 0, background: '#fff' }).show();
}

function initLockScreen(url, lockSession, idleMinutes) {
    var timer;
    function restart() {
        clearTimeout(timer);
        timer = setTimeout(function () {
            if (!$('#CallingLockPage').is(':visible'))
                lockScreen(url + (url.indexOf('?') < 0 ? '?' : '&') + 'AutoLock=1');
        }, idleMinutes * 60000);
    }
    $(document).on('mousemove keydown', restart);
    restart();
    $('#btnLock').click(function () { lockScreen(url); });
    if (lockSession == 'Y')
        lockScreen(url);
}
