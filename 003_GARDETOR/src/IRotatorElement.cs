/*! 
 *  @interface IRotatorElement
 *  @brief A representation of various items in rotating
 */
public interface IRotatorElement
{
    /*! 
     *  @brief an element should be displayed
     *  @param instant is set no delay
     *  @see Hide
     */ 
    void Show(bool instant);

    /*! 
     *  @brief an element should be hidden
     *  @param instant is set no delay
     *  @see Show
     */ 
    void Hide(bool instant);
}
