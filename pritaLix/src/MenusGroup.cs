/*
 * Container that keeps a list of child components and makes itself their parent, so their
 * positions become relative to it. It forwards reset, draw, update and pointer events to the
 * children. A non-null mModalItem is drawn last, above a full-screen fill, and is then the only
 * child that receives pointer events.
 */
using evdelix.javax.microedition.lcdui;
using evdelix.java.util;

public class MenusGroup : MenusComponent {
    protected internal Vector mComponents;
    protected internal MenusComponent mModalItem;

    public virtual MenusComponent ModalItem {
        get => mModalItem;
        set => mModalItem = value;
    }

    public MenusGroup() {
        mComponents = new Vector(5);
    }

    public virtual void addComponent(MenusComponent c) {
        mComponents.addElement(c);
        c.Parent = this;
    }

    public override void reset() {
        for (int i = 0; i < mComponents.size(); i++) {
            MenusComponent c = (MenusComponent)mComponents.elementAt(i);
            c.reset();
        }
    }

    public override void draw(Graphics g, bool isActive) {
        for (int i = 0; i < mComponents.size(); i++) {
            MenusComponent c = (MenusComponent)mComponents.elementAt(i);
            // Children other than the modal item are drawn first, and they are drawn as active
            // only when no modal item is set.
            if (mModalItem != c) {
                c.draw(g, isActive && (mModalItem == null || mModalItem == c));
            }
        }
        if (mModalItem != null) {
            // The fill goes between the other children and the modal item, so the modal item stays
            // on top.
            iWrapper.fillRect(0, 0, Toolkit.ScreenWidth, Toolkit.ScreenHeight, 0f, 0f, 0f, 0.5f);
            for (int i = 0; i < mComponents.size(); i++) {
                MenusComponent c = (MenusComponent)mComponents.elementAt(i);
                if (mModalItem == c) {
                    c.draw(g, isActive && (mModalItem == null || mModalItem == c));
                }
            }
        }
    }

    public override int update(int deltaTime) {
        int event_ = FlowHandler_Fields.NO_EVENT;
        for (int i = 0; i < mComponents.size(); i++) {
            MenusComponent c = (MenusComponent)mComponents.elementAt(i);
            int value_ = c.update(deltaTime);
            // Every child is updated. If several children report events, the last one in list
            // order wins.
            if (value_ != FlowHandler_Fields.NO_EVENT) {
                event_ = value_;
            }
        }
        return event_;
    }

    public override void pointerEvent(int x, int y, int event_) {
        for (int i = 0; i < mComponents.size(); i++) {
            MenusComponent c = (MenusComponent) mComponents.elementAt(i);
            if (mModalItem == null || mModalItem == c) {
                c.pointerEvent(x, y, event_);
            }
        }
    }
}
