// The exam page: shows the current item in a frame and moves through the exam with the driver's
// Home/* routes. An item page reads its saved answer with parent.driver.getState() and reports a
// new one with parent.driver.setState({ ResponseData: [{ RawScore, LessonStatus }], RestoreState }).
var driver = (function () {
  var state = {}, timeRemaining = 0, onItem = false;
  function $(id) { return document.getElementById(id); }

  function call(method, route, body, done) {
    var xhr = new XMLHttpRequest();
    xhr.open(method, '/Home/' + route + (route.indexOf('?') < 0 ? '?' : '&') + 'timeRemaining=' + timeRemaining);
    xhr.onload = function () { if (done) done(xhr.responseText ? JSON.parse(xhr.responseText) : null); };
    xhr.send(body === undefined ? null : body);
  }

  // The current item's state with the comment box, as NextItem, PreviousItem and LoadItems save it.
  function itemState() {
    if (!onItem) return '';
    state.userComments = $('comment').value;
    return JSON.stringify(state);
  }

  function show(item) {
    // NextItem past the last item answers without an item: it has saved it already.
    if (!item.Url) { onItem = false; return review(); }
    onItem = true;
    state = JSON.parse(item.State);
    $('review').hidden = true;
    $('item').hidden = false;
    $('item').src = item.Url;
    $('question').textContent = 'Question ' + item.CurrentItemId + ' of ' + item.QuestionCount;
    $('previous').disabled = !item.CanShowPreviousItem;
    $('mark').textContent = item.MarkedForReview ? 'Unmark for review' : 'Mark for review';
    $('comment').value = item.Comment || '';
  }

  function review() {
    call('POST', 'LoadItems', itemState(), function (menu) {
      onItem = false;
      $('item').hidden = true;
      $('end').hidden = false;
      $('question').textContent = menu.ExamTitle;
      var list = $('review');
      list.innerHTML = '';
      menu.Item.forEach(function (i) {
        var row = document.createElement('button');
        row.textContent = 'Question ' + i.ItemId + (i.Attempts ? ' answered' : ' not answered') + (i.MarkedForReview ? ', marked for review' : '');
        row.onclick = function () { call('POST', 'ReturnToQuestion?itemId=' + i.ItemId, null, show); };
        list.appendChild(row);
        list.appendChild(document.createElement('br'));
      });
      list.hidden = false;
    });
  }

  function tick() {
    if (timeRemaining > 0) timeRemaining--;
    $('timer').textContent = Math.floor(timeRemaining / 60) + ':' + ('0' + timeRemaining % 60).slice(-2);
    if (timeRemaining === 0) driver.end();
  }

  return {
    getState: function () { return state; },
    setState: function (s) { state.ResponseData = s.ResponseData; state.RestoreState = s.RestoreState; },
    start: function () {
      call('GET', 'LoadFirstItem', null, function (item) {
        timeRemaining = item.TimeRemaining;
        setInterval(tick, 1000);
        item.IsMenuReached ? review() : show(item);
      });
    },
    next: function () { call('POST', 'NextItem', itemState(), show); },
    previous: function () { call('POST', 'PreviousItem', itemState(), show); },
    review: review,
    mark: function () {
      call('POST', 'MarkItemForReview', null);
      $('mark').textContent = $('mark').textContent === 'Mark for review' ? 'Unmark for review' : 'Mark for review';
    },
    comment: function () { call('POST', 'ItemComment', $('comment').value); },
    end: function () {
      call('GET', 'EndExam', null, function () { location.href = '/End?timeRemaining=' + timeRemaining; });
    }
  };
})();
