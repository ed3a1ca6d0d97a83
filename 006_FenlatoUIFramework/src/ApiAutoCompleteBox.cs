/*
 * ApiAutoCompleteBox is a TextBox that turns typed text into a debounced, paged lookup and shows
 * the matches in a popup list. TextChanged leads to TriggerQueryWithDebounceAsync, which calls
 * QueryAsyncAndShow to fetch from QueryAsyncFunc or by HTTP GET on QueryUriTemplate, then fill the
 * ListBox and update the pager. The previous and next buttons call QueryAsyncAndShow directly.
 * Enter, double-click or a mouse press on an item commit it through CommitSelectionFromList into
 * SelectedItem, SelectedValue and Text. The shared fields _cts, _currentPage, _lastTotalCount and
 * _suppressTextChangeQuery tie these steps together: stale requests are dropped, the pager stays
 * consistent, and Text written in code does not start a new query.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Fenlato.UI.Framework
{
    /// <summary>
    /// TotalCount is the count across all pages, not the length of Items. It alone sets the page
    /// count, and 0 means a single page.
    /// </summary>
    public class QueryResult
    {
        public IEnumerable<object> Items { get; set; } = Enumerable.Empty<object>();
        public int TotalCount { get; set; } = 0;
    }

    /// <summary>
    /// CommitSelectionFromList raises this with OldValue null. Clearing a stale selection raises it
    /// with NewValue null.
    /// </summary>
    public class SelectionChangedEA : RoutedEventArgs
    {
        public object OldValue { get; }
        public object NewValue { get; }

        public SelectionChangedEA(RoutedEvent routedEvent, object oldValue, object newValue)
            : base(routedEvent)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }
    }

    public class ApiAutoCompleteBox : TextBox
    {
        // 模板部件名（与 Style 中一致）
        private const string PART_Popup = "PART_Popup";
        private const string PART_ListBox = "PART_ListBox";
        private const string PART_PrevButton = "PART_PrevButton";
        private const string PART_NextButton = "PART_NextButton";
        private const string PART_PageText = "PART_PageText";

        // 模板子元素引用
        private TextBox _textBox;
        private Popup _popup;
        private ListBox _listBox;
        private Button _prevButton;
        private Button _nextButton;
        private TextBlock _pageText;

        /// <summary>
        /// This client serves only QueryUriTemplate requests. Each control instance creates its
        /// own.
        /// </summary>
        private readonly HttpClient _httpClient;
        /// <summary>
        /// Each query stage replaces this source after cancelling the previous one. A request whose
        /// token was cancelled meanwhile discards its results.
        /// </summary>
        private CancellationTokenSource _cts;

        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(ApiAutoCompleteBox),
                new FrameworkPropertyMetadata(new CornerRadius(0), FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty DisplayMemberPathProperty =
            DependencyProperty.Register("DisplayMemberPath", typeof(string), typeof(ApiAutoCompleteBox), new PropertyMetadata(null));

        public static readonly DependencyProperty ValueMemberPathProperty =
            DependencyProperty.Register("ValueMemberPath", typeof(string), typeof(ApiAutoCompleteBox), new PropertyMetadata(null));

        /// <summary>
        /// The cap is applied to each fetched result before display. PageSize, by contrast, is sent
        /// to the query source.
        /// </summary>
        public static readonly DependencyProperty MaxItemsProperty =
            DependencyProperty.Register("MaxItems", typeof(int), typeof(ApiAutoCompleteBox), new PropertyMetadata(10));

        public static readonly DependencyProperty PageSizeProperty =
            DependencyProperty.Register("PageSize", typeof(int), typeof(ApiAutoCompleteBox), new PropertyMetadata(10));

        public static readonly DependencyProperty SelectedValueProperty =
            DependencyProperty.Register("SelectedValue", typeof(object), typeof(ApiAutoCompleteBox),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(ApiAutoCompleteBox),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// The placeholders {q}, {page} and {pageSize} are substituted per request. The template is
        /// used only when QueryAsyncFunc is null.
        /// </summary>
        public static readonly DependencyProperty QueryUriTemplateProperty =
            DependencyProperty.Register("QueryUriTemplate", typeof(string), typeof(ApiAutoCompleteBox), new PropertyMetadata(null));

        /// <summary>
        /// The arguments are the text, the page number (starting at 1) and PageSize. When set, this
        /// delegate takes precedence over QueryUriTemplate.
        /// </summary>
        public static readonly DependencyProperty QueryAsyncFuncProperty =
            DependencyProperty.Register("QueryAsyncFunc", typeof(Func<string, int, int, System.Threading.Tasks.Task<QueryResult>>), typeof(ApiAutoCompleteBox), new PropertyMetadata(null));

        public static readonly DependencyProperty QueryByIdFuncProperty =
            DependencyProperty.Register("QueryByIdFunc", typeof(Func<object, System.Threading.Tasks.Task<object>>), typeof(ApiAutoCompleteBox), new PropertyMetadata(null));

        /// <summary>
        /// A negative value is clamped to 0 in TriggerQueryWithDebounceAsync.
        /// </summary>
        public static readonly DependencyProperty DebounceMillisecondsProperty =
            DependencyProperty.Register("DebounceMilliseconds", typeof(int), typeof(ApiAutoCompleteBox), new PropertyMetadata(300));

        // 分页与推送状态
        private int _currentPage = 1;
        /// <summary>
        /// This holds the last TotalCount received, so the paging buttons and GetTotalPages know
        /// the page count between queries.
        /// </summary>
        private int _lastTotalCount = 0;

        // 程序化设置 Text 时避免触发查询（例如在选择或 LostFocus 时恢复显示）
        private bool _suppressTextChangeQuery = false;

        // 选择变更事件（windows 可在 2 way 绑定或命令中使用）
        public static readonly RoutedEvent SelectionChangedEvent =
            EventManager.RegisterRoutedEvent("SelectionChanged", RoutingStrategy.Bubble, typeof(SelectionChangedEventHandler), typeof(ApiAutoCompleteBox));

        public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEA e);
        public event SelectionChangedEventHandler SelectionChanged
        {
            add { AddHandler(SelectionChangedEvent, value); }
            remove { RemoveHandler(SelectionChangedEvent, value); }
        }

        static ApiAutoCompleteBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ApiAutoCompleteBox), new FrameworkPropertyMetadata(typeof(ApiAutoCompleteBox)));
        }

        public ApiAutoCompleteBox()
        {
            _httpClient = new HttpClient();
        }

        public CornerRadius CornerRadius { get => (CornerRadius)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }

        /// <summary>
        /// Before the template is applied _textBox is null, so the call does nothing. The call goes
        /// through a variable of type TextBox, so it runs TextBox.SelectAll and not this method
        /// again.
        /// </summary>
        new public void SelectAll()
        {
            if (_textBox == null) return;
            _textBox.SelectAll();
        }

        public string DisplayMemberPath { get => (string)GetValue(DisplayMemberPathProperty); set => SetValue(DisplayMemberPathProperty, value); }
        public string ValueMemberPath { get => (string)GetValue(ValueMemberPathProperty); set => SetValue(ValueMemberPathProperty, value); }
        public int MaxItems { get => (int)GetValue(MaxItemsProperty); set => SetValue(MaxItemsProperty, value); }
        public int PageSize { get => (int)GetValue(PageSizeProperty); set => SetValue(PageSizeProperty, value); }

        public object SelectedValue { get => GetValue(SelectedValueProperty); set => SetValue(SelectedValueProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }

        public string QueryUriTemplate { get => (string)GetValue(QueryUriTemplateProperty); set => SetValue(QueryUriTemplateProperty, value); }
        public Func<string, int, int, System.Threading.Tasks.Task<QueryResult>> QueryAsyncFunc { get => (Func<string, int, int, System.Threading.Tasks.Task<QueryResult>>)GetValue(QueryAsyncFuncProperty); set => SetValue(QueryAsyncFuncProperty, value); }
        public Func<object, System.Threading.Tasks.Task<object>> QueryByIdFunc { get => (Func<object, System.Threading.Tasks.Task<object>>)GetValue(QueryByIdFuncProperty); set => SetValue(QueryByIdFuncProperty, value); }

        public int DebounceMilliseconds { get => (int)GetValue(DebounceMillisecondsProperty); set => SetValue(DebounceMillisecondsProperty, value); }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // _textBox is this and survives reapplication, so the old handlers are removed first
            // to avoid running each handler twice.
            if (_textBox != null)
            {
                _textBox.TextChanged -= TextBox_TextChanged;
                _textBox.PreviewKeyDown -= TextBox_PreviewKeyDown;
                _textBox.LostFocus -= TextBox_LostFocus;
            }

            // The control itself is the text input. Template parts that are missing below come
            // back null.
            _textBox = this;
            _popup = GetTemplateChild(PART_Popup) as Popup;
            _listBox = GetTemplateChild(PART_ListBox) as ListBox;
            _prevButton = GetTemplateChild(PART_PrevButton) as Button;
            _nextButton = GetTemplateChild(PART_NextButton) as Button;
            _pageText = GetTemplateChild(PART_PageText) as TextBlock;

            if (_textBox != null)
            {
                _textBox.TextChanged += TextBox_TextChanged;
                _textBox.PreviewKeyDown += TextBox_PreviewKeyDown;
                _textBox.LostFocus += TextBox_LostFocus;
            }

            if (_listBox != null)
            {
                // 支持双击提交；同时可以支持回车
                _listBox.MouseDoubleClick += ListBox_MouseDoubleClick;
                // This handler sees Enter and Escape before the ListBox consumes them for
                // navigation.
                _listBox.PreviewKeyDown += ListBox_PreviewKeyDown;
                // 处理鼠标点击作为直接提交
                _listBox.PreviewMouseLeftButtonDown += ListBox_PreviewMouseLeftButtonUp;

                // 使用 DisplayMemberPath
                _listBox.DisplayMemberPath = DisplayMemberPath;
            }

            // The page buttons query with the current text and skip the debounce.
            if (_prevButton != null) _prevButton.Click += PrevButton_Click;
            if (_nextButton != null) _nextButton.Click += NextButton_Click;

            // 获得焦点时选中文本（模仿 Combobox 行为）
            this.GotFocus += (_, __) =>
            {
                SelectAll();
            };

            // With _lastTotalCount at 0 there is one page, so both buttons are disabled and the
            // page text is empty.
            UpdatePagerVisual();
        }
        
        private void ListBox_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_listBox == null) return;
            var dep = e.OriginalSource as DependencyObject;
            // This walks up from the pressed element to its ListBoxItem. Presses on a scrollbar or
            // empty space give null and are left to the ListBox.
            var listBoxItem = ItemsControl.ContainerFromElement(_listBox, dep) as ListBoxItem;
            if (listBoxItem != null)
            {
                // For generated containers the DataContext is the bound item.
                _listBox.SelectedItem = listBoxItem.DataContext;
                CommitSelectionFromList();
                // Marking the press handled stops the ListBox's own mouse handling after the
                // commit has closed the popup.
                e.Handled = true;
            }
        }

        private async void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (_suppressTextChangeQuery) return;
            // New text means a new result set, so paging restarts at page 1.
            _currentPage = 1;
            await TriggerQueryWithDebounceAsync();
        }

        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                // 将焦点移到列表并选中第一项
                if (_listBox != null && _listBox.Items.Count > 0)
                {
                    // 如果弹窗已经打开且列表已有键盘焦点，则保持
                    if (_popup.IsOpen && _listBox.IsKeyboardFocusWithin)
                        return;

                    // Focus and selection move to the first item. Focusing its container below
                    // makes the arrow keys continue from there.
                    _listBox.Focus();
                    _listBox.SelectedIndex = 0;

                    // 同步焦点到容器以保证键盘导航可用
                    var first = _listBox.ItemContainerGenerator.ContainerFromIndex(0) as ListBoxItem;
                    if (first != null) first.Focus();
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.Escape)
            {
                if (_popup != null) _popup.SetCurrentValue(Popup.IsOpenProperty, false);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Focus moving into the popup may not be settled when LostFocus fires. The checks are
        /// therefore made once now and again after a Background-priority dispatcher pass, before
        /// the popup closes.
        /// </summary>
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (_popup == null) return;

            // 如果焦点去往列表（popup 内部），保持弹窗打开
            if (_popup.IsKeyboardFocusWithin)
                return;

            // 如果鼠标悬停在弹窗子元素上（鼠标点击），保持打开
            if (_popup.Child != null && _popup.Child.IsMouseOver)
                return;

            // 延迟检查，给列表机会获取键盘焦点
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (_popup.IsKeyboardFocusWithin) return;
                if (_popup.Child != null && _popup.Child.IsMouseOver) return;
                _popup.SetCurrentValue(Popup.IsOpenProperty, false);
            }), System.Windows.Threading.DispatcherPriority.Background);
        }

        private void ListBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter commits the highlighted item. Escape closes the popup and returns focus to the
            // text so typing can go on.
            if (e.Key == Key.Return)
            {
                CommitSelectionFromList();
                e.Handled = true;
            }
            else if (e.Key == Key.Escape)
            {
                if (_popup != null) _popup.SetCurrentValue(Popup.IsOpenProperty, false);
                if (_textBox != null) _textBox.Focus();
                e.Handled = true;
            }
        }

        private void ListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            CommitSelectionFromList();
        }

        private void PrevButton_Click(object sender, RoutedEventArgs e)
        {
            // Paging stops at page 1 going back and at GetTotalPages going forward.
            if (_currentPage > 1)
            {
                _currentPage--;
                var q = _textBox != null ? _textBox.Text : string.Empty;
                _ = QueryAsyncAndShow(q, _currentPage);
            }
        }

        private void NextButton_Click(object sender, RoutedEventArgs e)
        {
            // With 42 items and PageSize 10 there are 5 pages, so Next works up to page 5.
            var totalPages = GetTotalPages();
            if (_currentPage < totalPages)
            {
                _currentPage++;
                var q = _textBox != null ? _textBox.Text : string.Empty;
                _ = QueryAsyncAndShow(q, _currentPage);
            }
        }

        /// <summary>
        /// Commit order: set the selection values, raise the suppression flag, write Text, close
        /// the popup, refocus, clear the flag later, then raise SelectionChanged. Nothing happens
        /// when no list item is selected.
        /// </summary>
        private void CommitSelectionFromList()
        {
            if (_listBox != null && _listBox.SelectedItem != null)
            {
                var sel = _listBox.SelectedItem;
                // The item is stored as it is, JSON token or object alike.
                SelectedItem = sel;

                // If the named property is missing, the whole item becomes the value instead of
                // null. JSON items from QueryUriTemplate are looked up by key.
                if (!string.IsNullOrEmpty(ValueMemberPath))
                {
                    var pi = sel.GetType().GetProperty(ValueMemberPath);
                    // For a JSON item {"id":7,"name":"x"} with ValueMemberPath "id", SelectedValue
                    // becomes the value 7 rather than the token.
                    if (sel is JToken jtoken && jtoken[ValueMemberPath] != null) SelectedValue = jtoken[ValueMemberPath].ToObject<object>();
                    else if (pi != null) SelectedValue = pi.GetValue(sel);
                    else SelectedValue = sel;
                }
                else
                {
                    SelectedValue = sel;
                }

                // 在更新 Text 前阻止触发 TextChanged 查询
                _suppressTextChangeQuery = true;

                // 填充文本框
                if (!string.IsNullOrEmpty(DisplayMemberPath))
                {
                    // If DisplayMemberPath names neither a JSON key nor a property, Text is left
                    // as the user typed it.
                    var pi = sel.GetType().GetProperty(DisplayMemberPath);
                    if (sel is JToken jt && jt[DisplayMemberPath] != null && _textBox != null)
                        _textBox.Text = jt[DisplayMemberPath].ToString();
                    else if (pi != null && _textBox != null)
                    {
                        var disp = pi.GetValue(sel);
                        _textBox.Text = disp != null ? disp.ToString() : string.Empty;
                    }
                }
                else
                {
                    if (_textBox != null) _textBox.Text = sel != null ? sel.ToString() : string.Empty;
                }

                // SetCurrentValue closes the popup without replacing any binding on IsOpen.
                if (_popup != null) _popup.SetCurrentValue(Popup.IsOpenProperty, false);

                // 将焦点恢复到可编辑的 TextBox 并选中文本
                if (_textBox != null)
                {
                    // SelectAll lets the next keystroke replace the committed text.
                    _textBox.Focus();
                    _textBox.SelectAll();
                }

                // 在下一个调度周期中取消 suppression
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // The flag is cleared only on a later dispatcher pass, so the TextChanged
                    // caused by the Text write above finds it set and is ignored.
                    _suppressTextChangeQuery = false;
                }), System.Windows.Threading.DispatcherPriority.Background);

                // 触发选择变更事件
                var args = new SelectionChangedEA(SelectionChangedEvent, null, _listBox.SelectedItem);
                RaiseEvent(args);
            }
        }

        /// <summary>
        /// Each call cancels the pending one, so only the last keystroke within the interval
        /// reaches the query. With a 300 ms debounce, typing "a" and then "b" 100 ms later cancels
        /// the "a" delay, and one query for "ab" runs 300 ms after "b".
        /// </summary>
        private async System.Threading.Tasks.Task TriggerQueryWithDebounceAsync()
        {
            // 程序化设置 Text 时不触发查询
            if (_suppressTextChangeQuery) return;

            if (_cts != null)
            {
                try { _cts.Cancel(); } catch { }
            }

            _cts = new CancellationTokenSource();
            var token = _cts.Token;
            var delay = Math.Max(0, DebounceMilliseconds);

            try
            {
                await System.Threading.Tasks.Task.Delay(delay, token);
            }
            catch (TaskCanceledException)
            {
                return;
            }

            // A cancellation that arrives after the delay has finished still stops the query here.
            if (token.IsCancellationRequested) return;

            var text = _textBox != null ? _textBox.Text : string.Empty;

            // 如果当前已有已选项且文本与已选项的显示不一致，则清除选择并触发 SelectionChanged（且保留弹窗）
            var currentSelected = GetValue(SelectedItemProperty);
            // An ordinal, case-sensitive comparison is used. If "Paris" was selected and the text
            // is now "Pari", the selection is cleared and SelectionChanged goes from that item to
            // null before the search continues.
            if (currentSelected != null)
            {
                try
                {
                    var displayOfSelected = GetDisplayTextFromItem(currentSelected) ?? string.Empty;
                    var textNormalized = text ?? string.Empty;
                    if (!string.Equals(displayOfSelected, textNormalized, StringComparison.Ordinal))
                    {
                        // 清除已选（保留弹窗打开），并触发 SelectionChanged（旧值 -> null）
                        this.SetValue(SelectedItemProperty, null);
                        // Clearing through SetValue keeps the two-way bound selection in step with
                        // the edited text.
                        this.SetValue(SelectedValueProperty, null);
                        var args = new SelectionChangedEA(SelectionChangedEvent, currentSelected, null);
                        RaiseEvent(args);
                    }
                }
                catch
                {
                    // 忽略比较错误，继续查询
                }
            }

            // _currentPage was reset to 1 by the TextChanged handler.
            await QueryAsyncAndShow(text, _currentPage);
        }

        private async System.Threading.Tasks.Task QueryAsyncAndShow(string text, int page)
        {
            // Empty or whitespace text closes the popup and returns without touching _cts.
            if (string.IsNullOrWhiteSpace(text))
            {
                if (_popup != null) _popup.SetCurrentValue(Popup.IsOpenProperty, false);
                return;
            }

            // This cancels the previous source, including any HTTP request still in flight.
            // QueryAsyncFunc is not given the token, but its late result is dropped by the check
            // after the fetch.
            if (_cts != null)
            {
                try { _cts.Cancel(); } catch { }
            }

            _cts = new CancellationTokenSource();
            var token = _cts.Token;

            // 使用 QueryResult 类型来接收内部或自定义返回
            var result = new QueryResult();
            try
            {
                if (QueryAsyncFunc != null)
                {
                    var fromFunc = await QueryAsyncFunc(text, page, PageSize);
                    result = fromFunc;
                }
                else if (!string.IsNullOrEmpty(QueryUriTemplate))
                {
                    // Text "a b" is escaped to "a%20b" for {q}. The page and PageSize numbers are
                    // inserted as plain digits.
                    var uri = QueryUriTemplate
                        .Replace("{q}", Uri.EscapeDataString(text))
                        .Replace("{page}", page.ToString())
                        .Replace("{pageSize}", PageSize.ToString());
                    using (var resp = await _httpClient.GetAsync(uri, token))
                    {
                        // A non-success status throws and falls to the outer catch, giving an
                        // empty result.
                        resp.EnsureSuccessStatusCode();
                        var str = await resp.Content.ReadAsStringAsync();

                        try
                        {
                            // 尝试解析为 JArray 或 JObject
                            var trimmed = str.TrimStart();
                            // A top-level array becomes the item list, and its length becomes
                            // TotalCount.
                            if (trimmed.StartsWith("["))
                            {
                                var arr = JArray.Parse(str);
                                // 转为 List<object>
                                var list = arr.ToObject<List<object>>() ?? new List<object>();
                                result = new QueryResult { Items = list, TotalCount = list.Count };
                            }
                            else
                            {
                                var obj = JObject.Parse(str);
                                // 尝试常见字段
                                IEnumerable<object> items = Enumerable.Empty<object>();
                                int total = 0;

                                // The items are looked up under "items" first, then "data",
                                // ignoring case. A key present with a non-array value leaves the
                                // list empty.
                                if (obj.TryGetValue("items", StringComparison.OrdinalIgnoreCase, out var itemsToken) && itemsToken != null)
                                {
                                    if (itemsToken.Type == JTokenType.Array)
                                    {
                                        var itemsList = itemsToken.ToObject<List<object>>();
                                        items = itemsList ?? Enumerable.Empty<object>();
                                    }
                                }
                                else if (obj.TryGetValue("data", StringComparison.OrdinalIgnoreCase, out itemsToken) && itemsToken != null)
                                {
                                    if (itemsToken.Type == JTokenType.Array)
                                    {
                                        var itemsList = itemsToken.ToObject<List<object>>();
                                        items = itemsList ?? Enumerable.Empty<object>();
                                    }
                                }
                                else
                                {
                                    // 服务返回 JSON 对象但找不到 items/data 字段，保持空列表
                                    items = Enumerable.Empty<object>();
                                }

                                // The total comes from "totalCount" or "total", parsed from text.
                                // For example, "42" with PageSize 10 gives 5 pages, while an
                                // unparsable value leaves 0, which means one page.
                                if (obj.TryGetValue("totalCount", StringComparison.OrdinalIgnoreCase, out var totalToken) && totalToken != null)
                                {
                                    int.TryParse(totalToken.ToString(), out total);
                                }
                                else if (obj.TryGetValue("total", StringComparison.OrdinalIgnoreCase, out totalToken) && totalToken != null)
                                {
                                    int.TryParse(totalToken.ToString(), out total);
                                }

                                result = new QueryResult { Items = items, TotalCount = total };
                            }
                        }
                        catch
                        {
                            // 解析失败回退为空结果（不新抛异常）
                            result = new QueryResult { Items = Enumerable.Empty<object>(), TotalCount = 0 };
                        }
                    }
                }
                else
                {
                    // With no delegate and no template configured, the result is always empty.
                    result = new QueryResult { Items = Enumerable.Empty<object>(), TotalCount = 0 };
                }
            }
            catch (OperationCanceledException)
            {
                // 被取消
                return;
            }
            catch (Exception)
            {
                // 返回空结果
                result = new QueryResult { Items = Enumerable.Empty<object>(), TotalCount = 0 };
            }

            // A newer query has cancelled this token, so this result is discarded and the newer
            // request controls the popup.
            if (token.IsCancellationRequested) return;

            // Take caps what is shown: 25 items with MaxItems 10 display 10, while TotalCount
            // still drives the page count.
            var itemsToShow = (result.Items ?? Enumerable.Empty<object>()).Take(MaxItems);

            // The list, popup and pager are updated through the dispatcher, on the UI thread.
            await this.Dispatcher.InvokeAsync(() =>
            {
                if (_listBox != null)
                {
                    _listBox.ItemsSource = itemsToShow;
                    // DisplayMemberPath is reapplied for each result, so changes made after the
                    // template was applied are picked up.
                    _listBox.DisplayMemberPath = DisplayMemberPath;
                }

                var hasItems = itemsToShow.Any();
                // The popup opens only when there are items, so an empty result closes it.
                if (_popup != null) _popup.IsOpen = hasItems;

                UpdatePagerVisual(result.TotalCount);
            });
        }

        /// <summary>
        /// This fills the selection from an id through QueryByIdFunc only. A null id, an unset
        /// delegate, a throwing delegate or a null result leave everything unchanged, and no
        /// SelectionChanged is raised.
        /// </summary>
        public async System.Threading.Tasks.Task LoadValueByIdAsync(object id)
        {
            if (id == null) return;

            object item = null;

            // 1) 尝试使用 QueryByIdFunc 委托
            var qb = (Func<object, System.Threading.Tasks.Task<object>>)GetValue(QueryByIdFuncProperty);
            if (qb != null)
            {
                try
                {
                    item = await qb(id);
                }
                catch
                {
                    item = null;
                }
            }

            if (item != null)
            {
                // 设置 SelectedItem / SelectedValue
                this.SetValue(SelectedItemProperty, item);

                // 计算 SelectedValue（根据 ValueMemberPath）
                object selValue = null;
                var vmp = ValueMemberPath;
                if (!string.IsNullOrEmpty(vmp))
                {
                    if (item is JToken jtoken)
                    {
                        var prop = jtoken[vmp];
                        if (prop != null) selValue = prop.ToObject<object>();
                    }
                    else
                    {
                        try
                        {
                            var propInfo = item.GetType().GetProperty(vmp);
                            if (propInfo != null) selValue = propInfo.GetValue(item);
                        }
                        catch { selValue = null; }
                    }
                }

                // A member that is missing or whose value is null falls back to the whole item as
                // the value.
                if (selValue == null) selValue = item;
                this.SetValue(SelectedValueProperty, selValue);

                // 回退填充文本框显示
                string displayText = GetDisplayTextFromItem(item);
                if (_textBox != null)
                {
                    // 在 UI 线程设置文本（但不触发查询）
                    this.Dispatcher.Invoke(() =>
                    {
                        // TextChanged fires during the Text assignment, so the flag only needs to
                        // be set around that one line and can be reset at once.
                        _suppressTextChangeQuery = true;
                        _textBox.Text = displayText ?? string.Empty;
                        _suppressTextChangeQuery = false;
                    });
                }
            }
        }

        /// <summary>
        /// This resolves display text by JSON key, then by property, then by ToString. It is used
        /// for the stale-selection check and for LoadValueByIdAsync.
        /// </summary>
        private string GetDisplayTextFromItem(object item)
        {
            // An empty result for null keeps the ordinal comparison in
            // TriggerQueryWithDebounceAsync well defined.
            if (item == null) return string.Empty;

            string disp = DisplayMemberPath;
            if (!string.IsNullOrEmpty(disp))
            {
                if (item is JToken jt)
                {
                    var dispToken = jt[disp];
                    if (dispToken != null) return dispToken.ToString();
                }
                else
                {
                    try
                    {
                        var pi = item.GetType().GetProperty(disp);
                        if (pi != null)
                        {
                            var val = pi.GetValue(item);
                            return val != null ? val.ToString() : string.Empty;
                        }
                    }
                    catch { }
                }
            }

            // This is also reached when DisplayMemberPath is empty, when a JSON key is missing, or
            // when a property is missing or fails to read.
            return item.ToString() ?? string.Empty;
        }

        private void UpdatePagerVisual()
        {
            UpdatePagerVisual(null);
        }

        /// <summary>
        /// A null argument keeps _lastTotalCount, so it only refreshes the buttons after a page
        /// change. On page 2 of 5, both buttons are enabled and the text reads "2 / 5".
        /// </summary>
        private void UpdatePagerVisual(int? totalCount)
        {
            if (totalCount.HasValue) _lastTotalCount = totalCount.Value;

            var totalPages = GetTotalPages();

            if (_prevButton != null) _prevButton.IsEnabled = _currentPage > 1;
            if (_nextButton != null) _nextButton.IsEnabled = _currentPage < totalPages;
            // A single page hides the page text entirely.
            if (_pageText != null) _pageText.Text = totalPages <= 1 ? string.Empty : string.Format("{0} / {1}", _currentPage, totalPages);
        }

        private int GetTotalPages()
        {
            if (PageSize <= 0) return 1;
            if (_lastTotalCount <= 0) return 1;
            // 42 items with PageSize 10 gives 4.2, rounded up to 5 pages. A PageSize or total of 0
            // or less gives 1.
            return Math.Max(1, (int)Math.Ceiling((double)_lastTotalCount / PageSize));
        }
    }
}
