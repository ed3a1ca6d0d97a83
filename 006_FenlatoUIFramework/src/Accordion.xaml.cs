/*
 * Accordion is an ItemsControl whose sections must be ExpandableContentControl instances, and it
 * can keep at most one section open at a time. Each section is hooked to IsExpandedChanged in one
 * of three places: when a container is generated, when the template is applied, and when sections
 * are added later. That hook collapses every other generated section when one expands, unless
 * AllowMultipleExpanded is true. PrepareContainerForItemOverride throws for any other kind of
 * item.
 */
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;

namespace Fenlato.UI.Framework
{
    public class Accordion : ItemsControl
    {
        /// <summary>
        /// The default false gives one-open-at-a-time behaviour. The value is read inside each
        /// IsExpandedChanged handler, so a change takes effect on the next expand without
        /// rehooking.
        /// </summary>
        public static readonly DependencyProperty AllowMultipleExpandedProperty =
            DependencyProperty.Register("AllowMultipleExpanded", typeof(bool), typeof(Accordion),
                new PropertyMetadata(false));

        static Accordion()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Accordion), new FrameworkPropertyMetadata(typeof(Accordion)));
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            // True makes an ExpandableContentControl item its own container, so the generator uses
            // it as is. Any other item gets a fresh container, and PrepareContainerForItemOverride
            // then rejects it.
            return item is ExpandableContentControl;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            // A generated container is hooked at once, so it takes part in collapsing from its
            // first expand.
            var ecc = new ExpandableContentControl();
            HookExpansionBehavior(ecc);
            return ecc;
        }

        // Need to override OnApplyTemplate because we're applying style to the ExpandableContentControl
        // with selector "local:Accordion ExpandableContentControl" and the style is already loaded and applied as
        // ItemsControl children are generated before the style is applied.
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            foreach (var item in Items)
            {
                if (item is ExpandableContentControl ecc)
                {
                    HookExpansionBehavior(ecc);
                }
            }
        }

        // Sections added once the template is applied, in code or through a bound source, are
        // hooked here; OnApplyTemplate hooks the ones that were there before.
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            // A count of zero means the template has not been applied yet. OnApplyTemplate hooks
            // these items later.
            if (VisualChildrenCount == 0)
                return;
            // Reset carries no NewItems, so the whole collection is rescanned. Actions with null
            // NewItems, such as Remove, iterate an empty array and hook nothing.
            foreach (var item in e.Action == NotifyCollectionChangedAction.Reset ? Items : e.NewItems ?? new object[0])
            {
                if (item is ExpandableContentControl ecc)
                {
                    HookExpansionBehavior(ecc);
                }
            }
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            if (!(element is ExpandableContentControl))
            {
                throw new InvalidOperationException("Accordion only supports ExpandableContentControl containers.");
            }

            if (!(item is ExpandableContentControl))
            {
                throw new InvalidOperationException("Accordion only supports ExpandableContentControl items.");
            }

            base.PrepareContainerForItemOverride(element, item);
        }

        public bool AllowMultipleExpanded
        {
            get => (bool)GetValue(AllowMultipleExpandedProperty);
            set => SetValue(AllowMultipleExpandedProperty, value);
        }

        private void HookExpansionBehavior(ExpandableContentControl ecc)
        {
            // The lambda captures this particular section, so the comparison below can skip the
            // section that just expanded.
            ecc.IsExpandedChanged += (s, e) =>
            {
                if (!AllowMultipleExpanded)
                {
                    // Only an expand triggers the sweep, so collapsing a section never affects the
                    // others, and all sections may be closed at once.
                    if (ecc.IsExpanded)
                    {
                        foreach (var item in Items)
                        {
                            // Items that are their own containers map to themselves here. Items
                            // without a generated container give null and are skipped.
                            var container = ItemContainerGenerator.ContainerFromItem(item) as ExpandableContentControl;
                            if (container != null && container != ecc)
                            {
                                // If the collapsed section's own handler runs, it finds IsExpanded
                                // false and does nothing, so the sweep does not cascade.
                                container.IsExpanded = false;
                            }
                        }
                    }
                }
            };
        }
    }
}
